using UnityEngine;
using System;


[System.Serializable]
public class FunctionsOfEnemyCruiser : MonoBehaviour
{

		private int childrenCount;
	
		public virtual void Start () {
			// record num of children
			childrenCount=transform.childCount;
	
		}
  		public virtual void Update () {
		// check if a child is lost, if so-> kill yourself
  				// my children will kill themselves (in functionsOfEnemy), here we dont care
			if (transform.childCount!=childrenCount)
				Destroy(gameObject);
	 
 		}
	
}
