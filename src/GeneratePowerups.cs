/*
 * Decides whether a killed enemy drops a powerup. Start caches the smallest and largest group
 * hazard from GenerateEnemies and subscribes to EnemyGroupKilled, which arms one drop and records
 * the dead group's hazard. The next EnemyKilled call uses up the armed drop whether or not a
 * powerup appears. It picks uniformly among powerups whose threshold the dead group met and places
 * the pick at the enemy's position.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GeneratePowerups : MonoBehaviour
{
	public bool allowedToGenerate;
	public float deadEnemyGroupHazard;
	public List<Transform> powerupsAll;
	public List<Transform> powerupsToGenerate;
	public float maxEnemyGroupHazard;
	public float minEnemyGroupHazard;

	public GeneratePowerups() {
		powerupsToGenerate = new List<Transform>();
	}
		
	
	public virtual void  Start (){
		maxEnemyGroupHazard = GenerateEnemies.ins.GetMaxEnemyGroupHazard();
		minEnemyGroupHazard = GenerateEnemies.ins.GetMinEnemyGroupHazard();
		NotificationCenter.DefaultCenter().AddObserver (this, "EnemyGroupKilled");
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  GameOver (){
		allowedToGenerate = false;
	}
	
	public virtual void  EnemyGroupKilled ( Notification noti  ){
		allowedToGenerate = true;
		deadEnemyGroupHazard = ((float) noti.data);
	}

	public virtual void  EnemyKilled ( Notification noti  ){
		if (allowedToGenerate) {
			var powerupDrawn = DrawPowerup ();
			if (powerupDrawn) {
				var powerup = Instantiate(powerupDrawn);
				var enemy = (FunctionsOfEnemy) noti.sender;
				powerup.position = enemy.transform.position;
			} 			
			allowedToGenerate = false;
		}
	}
	
	public virtual Transform  DrawPowerup (){
		powerupsToGenerate.Clear();
		foreach (Transform powerup in powerupsAll) {
			// minRequiredHazard is a fraction of the range between the cached hazards. With min 2,
			// max 10 and 0.5 the threshold is 6, so a dead group of hazard 6 or more qualifies.
			var hazard = minEnemyGroupHazard + (maxEnemyGroupHazard - minEnemyGroupHazard) * ((FunctionsOfPowerup) powerup.GetComponent( typeof(FunctionsOfPowerup) )).minRequiredHazard;
			if (hazard <= deadEnemyGroupHazard) {
				powerupsToGenerate.Add (powerup);
			}
		}
		
		if (powerupsToGenerate.Count != 0) {
		var drawnIndex = Random.Range(0, powerupsToGenerate.Count);
		
		var powerupsAreShowingOnScreenButtons = GameObject.Find("PowerupButtons").transform;
		var powerupButtonOverlapping = powerupsAreShowingOnScreenButtons.Find(((FunctionsOfPowerup) powerupsToGenerate[drawnIndex].GetComponent( typeof(FunctionsOfPowerup) )).powerupButton.name + "(Clone)");
		// If the drawn powerup's button clone is already under PowerupButtons, or a clone of it is
		// in the scene, null is returned and no other candidate is tried.
		var powerupOverlapping = GameObject.Find(powerupsToGenerate[drawnIndex].name + "(Clone)");
		//if powerup is free then show powerup
		return (!powerupButtonOverlapping && !powerupOverlapping)?(powerupsToGenerate[drawnIndex]):(null);
		
		}else return null;
	}
}
