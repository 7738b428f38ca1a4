/*
 * Gives the Rigidbody a one-time velocity of 2 units per second along world x at Start.
 */
using UnityEngine;

[System.Serializable]
public class VelocityStart : MonoBehaviour
{
	
	public virtual void  Start (){
		GetComponent<Rigidbody>().velocity = new Vector3(2,0,0);
	}
	
	public virtual void  Update (){
	
	}
}
