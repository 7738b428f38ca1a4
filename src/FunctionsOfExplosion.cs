/*
 * Applies a one-shot blast when spawned and removes itself after two seconds. With nonzero power,
 * each live enemy rigidbody within radius is knocked out of formation, or has its homing restarted
 * if already free, and gets an outward impulse plus a random spin.
 */
using UnityEngine;
using System;
using System.Collections;


[System.Serializable]
public class FunctionsOfExplosion : MonoBehaviour
{
   	
	public float radius;
	public float power;
	

	/// <summary>
	/// Radius defaults to 1; power left at 0 means no blast happens.
	/// </summary>
	public FunctionsOfExplosion(){
		// default radius
		radius=1;	
	
	}
	
	public virtual IEnumerator Start()
	{
	
	if (power!=0){
		Vector3 explosionPos=transform.position;
		Collider[] colliders = Physics.OverlapSphere (explosionPos, radius);
		
		foreach( Collider col in colliders) {		 
			if ((col.GetComponent<Rigidbody>()) && col.gameObject.tag=="enemy" && ((FunctionsOfEnemy)col.gameObject.GetComponent(typeof(FunctionsOfEnemy))).isAlive ){
				if (!((FunctionsOfEnemy)col.gameObject.GetComponent(typeof(FunctionsOfEnemy))).isDetached)
					((FunctionsOfEnemy)col.gameObject.GetComponent(typeof(FunctionsOfEnemy))).DetachFromGroup("explosion");
				else
					((FunctionsOfEnemy)col.gameObject.GetComponent(typeof(FunctionsOfEnemy))).StartHoming();
			
				Vector3 expVect=col.transform.position-explosionPos;
				// An enemy exactly at the centre gets no push.
				if (expVect.magnitude!=0){
					// Force falls off as power·d/(d²+1); power 10 at distance 2 gives 10·2/5 = 4.
					expVect=expVect*power/(expVect.magnitude*expVect.magnitude+1); 			
					col.GetComponent<Rigidbody>().AddForce(expVect,ForceMode.Impulse);
					col.GetComponent<Rigidbody>().AddTorque(expVect.magnitude/2*UnityEngine.Random.onUnitSphere,ForceMode.Impulse);
					
				}
			}    
		} 
	}
	
	
		yield return new WaitForSeconds(2);
		//destroy this game object
		Destroy(gameObject);
	}
	
	public virtual void Update()
	{
	}
	
	
	public virtual void Main(){
	}

}
