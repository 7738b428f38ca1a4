/*
 * Manages one enemy formation: on start it faces the origin, tells each child enemy it is their
 * group, and compares the children's summed hazard with hazardOfEnemyGroup. When no children
 * remain, it posts EnemyGroupKilled with that hazard and destroys itself.
 */
using UnityEngine;
using System;


[System.Serializable]
public class FunctionsOfEnemyGroups : MonoBehaviour
{
   	
	public float hazardOfEnemyGroup;
	private float hazardCount;
	
	public virtual void Awake(){
		
				
	}


	public virtual void Start()
	{
		// look at the sun
		transform.LookAt(Vector3.zero);
		
		BroadcastMessage("SetParentGroup",this);

		if(CountHazard()!=hazardOfEnemyGroup)
			print("DIFFERENT HAZARD for "+gameObject.name+": "+hazardCount);
		
		
	}
	

	public virtual void Update()
	{
	
		if (transform.childCount==0){
			NotificationCenter.DefaultCenter().PostNotification(this,"EnemyGroupKilled",hazardOfEnemyGroup);
			Destroy(gameObject);
		}
		
		
	}
	
	/// <summary>
	/// hazardCount is never reset, so each call adds the children's totals again.
	/// </summary>
	public virtual float CountHazard(){
		
		BroadcastMessage("AddHazardToGroup",this);
		return hazardCount;
	}
	
	public virtual void AddToHazardCount( float hazard){
		hazardCount+=hazard;
	}
	
	
	public virtual void Main(){
	}

}
