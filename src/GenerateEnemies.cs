/*
 * Spawns enemy groups in timed rounds and advances waves. Start begins a loop: InitGenerate waits
 * generationTime seconds and calls Generate, which starts InitGenerate again. Each round raises a
 * hazard ceiling toward ControlWave's maxHazardOnStage and subtracts the hazard already under
 * enemyHolder. While hazard remains, it places randomly drawn groups near the camera and also
 * charges them to the wave total. When that total is spent and enemyHolder is empty, it resets the
 * ceiling and starts ControlWave.NextWave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class GenerateEnemies : MonoBehaviour
{
	[System.NonSerialized]
	public static GenerateEnemies ins;
	public bool allowedToGenerate;
	public float generationTime;
	public Transform enemyHolder;
	[System.NonSerialized]
	public static float hazardInGameObject ;
	public List<Transform> enemyGroupsAll;
	public List<Transform> enemyGroupsToGenerate;
	public float hazardToGenerateMax;

	public GenerateEnemies() {
		allowedToGenerate = true;
		generationTime = 4f;
		enemyGroupsToGenerate = new List<Transform>();
	}
		
	public virtual void  Awake (){
		ins = this;
	}
	
	public virtual void  Start (){
		StartCoroutine( InitGenerate());
	}
	
	public virtual float  GetMaxEnemyGroupHazard (){
		var maxEnemyGroupHazard = 0f;
		foreach (Transform group in enemyGroupsAll) {
			if (((FunctionsOfEnemyGroups) group.GetComponent( typeof(FunctionsOfEnemyGroups) )).hazardOfEnemyGroup > maxEnemyGroupHazard)
				maxEnemyGroupHazard = ((FunctionsOfEnemyGroups) group.GetComponent( typeof(FunctionsOfEnemyGroups) )).hazardOfEnemyGroup;
		}
		return maxEnemyGroupHazard ;
	}
	
	public virtual float  GetMinEnemyGroupHazard (){
		// Seeding with the maximum lets the loop find the true minimum; with an empty list both
		// methods return 0.
		var minEnemyGroupHazard = GetMaxEnemyGroupHazard();
		foreach (Transform group in enemyGroupsAll) {
			if (((FunctionsOfEnemyGroups) group.GetComponent( typeof(FunctionsOfEnemyGroups) )).hazardOfEnemyGroup < minEnemyGroupHazard)
				minEnemyGroupHazard = ((FunctionsOfEnemyGroups) group.GetComponent( typeof(FunctionsOfEnemyGroups) )).hazardOfEnemyGroup;
		}
		return minEnemyGroupHazard ;
	}
	
	public virtual void  RefreshEnemyGroupsToGenerate (){
		enemyGroupsToGenerate.Clear();
		foreach (Transform group in enemyGroupsAll) {
			// Only groups strictly below maxGroupHazard qualify. Sorting by ascending hazard then
			// gives DrawEnemy's largest weight to the most hazardous eligible group.
			if (((FunctionsOfEnemyGroups) group.GetComponent( typeof(FunctionsOfEnemyGroups) )).hazardOfEnemyGroup < ControlWave.ins.maxGroupHazard)
				{enemyGroupsToGenerate.Add (group);}
		} 
		enemyGroupsToGenerate = enemyGroupsToGenerate.OrderBy (group=> (((FunctionsOfEnemyGroups) group.GetComponent( typeof(FunctionsOfEnemyGroups) )).hazardOfEnemyGroup)).ToList();
    }

	public virtual void  Update (){
	}
	
	public virtual void  GameOver (){
		allowedToGenerate = false;
	}
	
	public virtual void  Generate (){
		if (allowedToGenerate) {
			if (hazardToGenerateMax < ControlWave.ins.maxHazardOnStage)
				hazardToGenerateMax += ControlWave.ins.maxHazardOnStage/7f;
			var hazardToGenerate = hazardToGenerateMax;
			hazardToGenerate -= CountHazardInGameObject(enemyHolder);
			if (ControlWave.ins.totalHazardToGenerate > 0) {
			var tries = 0;
			while ( hazardToGenerate > 0 ) { 
					tries++;
					var position = Random.onUnitSphere * 30;
					// Only points within 35 units of the main camera and above y = -20 are used;
					// other samples are drawn again.
					if (Vector3.Distance (Camera.main.transform.position, position) < 35 && position.y > -20) {
						var group = Instantiate (DrawEnemy ());
						group.parent =	enemyHolder;
						group.position = position;
						hazardToGenerate -= CountHazardInGameObject (group);
						ControlWave.ins.totalHazardToGenerate -= CountHazardInGameObject (group);
					}
				}
			}else if (enemyHolder.childCount == 0) {
				hazardToGenerateMax = 0;
				print ("next wave");
				StartCoroutine (ControlWave.ins.NextWave ());
				}
				
			}
		StartCoroutine( InitGenerate());
	}
	
	public virtual IEnumerator  InitGenerate (){
		yield return new WaitForSeconds(generationTime);
		Generate ();
	}
	
	public virtual float  CountHazardInGameObject ( Transform tr  ){
		hazardInGameObject = 0;
		// The result is whatever SendHazard receivers in this hierarchy add to hazardInGameObject;
		// with no receivers it stays 0.
		tr.gameObject.BroadcastMessage ("SendHazard", SendMessageOptions.DontRequireReceiver);
		return hazardInGameObject;
	}
	
	public virtual Transform  DrawEnemy (){
		var max = enemyGroupsToGenerate.Count;
		var sum = 0;
		
		for (var i = 0 ; i < max; i++)
		 	sum = sum + (int)Mathf.Pow(2, i);//1+2+4+8+16 = 31
		
		var probabilityOfDrop = 1.0f / sum;//0.0322.
		var randomPuller = Random.Range(0.0f, 1.0f);
		var currentDrop = 0f;
		// Walks the cumulative share. With 3 groups (sum 7), a roll of 0.5 passes 1/7 and 3/7,
		// then stops at index 2 when the total reaches 1. The loop falls through when the list is
		// empty, or when rounding leaves the final total at or below the roll.
		for (var i = 0 ; i < max; i++) {
			currentDrop += Mathf.Pow(2, i) * probabilityOfDrop;
			if (currentDrop > randomPuller) return enemyGroupsToGenerate[i];
		}
		
		print("nem tudtunk enemyt sorsolni ebben a genereate-ben!!!");
		
		return null;
	}
}
