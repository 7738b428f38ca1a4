/*
 * Starts child movers by sending them StartMovement. With sync off, each child is started on the
 * first frame. With sync on, a child starts only once its distance from the world origin is at
 * most the closest child's starting distance. Children that have started or been destroyed are
 * dropped from the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class ActionMoverSyncChildren : MonoBehaviour
{
	public bool sync = false;
	private float closestDist;
	public List<Transform> childList = new List<Transform>();

	public virtual void Start ()
	{		
		foreach (Transform child in transform)
			childList.Add(child);

		childList = childList.OrderBy(child=>child.position.magnitude).ToList();
		closestDist = childList[0].position.magnitude;
	}
	
	public virtual void Update ()
	{
		if (childList.Count != 0) {			
			for (int i=0; i<childList.Count; i++) {
				if (childList[i] != null){
					if (childList[i].position.magnitude <= closestDist || !sync){
						childList[i].gameObject.SendMessage("StartMovement", null, SendMessageOptions.DontRequireReceiver);
						childList.RemoveAt(i);
					}
				} else childList.RemoveAt(i);
			}
		}		
	}
}
