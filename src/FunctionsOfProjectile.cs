/*
 * Removes a projectile on any collision. It is also removed once it is more than 50 units from the
 * world origin, and in that case it first posts ProjectileMissed.
 */
using UnityEngine;

[System.Serializable]
public class FunctionsOfProjectile : MonoBehaviour
{
	public float damage;
	
	public virtual void  Start (){
		
	}
	
	public virtual void  Update (){
		var distance = transform.position.magnitude;
		if (distance > 50) {
			NotificationCenter.DefaultCenter().PostNotification (this, "ProjectileMissed");
			Destroy(this.gameObject);
			}
	}
	
	public virtual void  OnCollisionEnter (){
		Destroy(this.gameObject);
	}
}
