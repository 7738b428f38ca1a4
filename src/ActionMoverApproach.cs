/*
 * Moves a group forward at 1.2 times its speed on each unpaused frame, and broadcasts that speed
 * to its children in Awake. Once the group is farther than 10 from the origin and still moving
 * away, it tells its children to detach and destroys itself. It also destroys itself when it has
 * no children left, and a Freeze notification stops it for 15 seconds.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


[System.Serializable]
public class ActionMoverApproach : MonoBehaviour
{
	public float speed=3;
	public Vector3 lastPos;
	public bool isMoving=true;

	public virtual void Awake ()
	{
		BroadcastMessage ("SetSpeed", speed, SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void Start ()
	{
		lastPos = transform.position;
		NotificationCenter.DefaultCenter ().AddObserver (this, "Freeze");
	}

	public virtual void Update ()
	{
		if (!ControlLevel.ins.isPaused && isMoving) {
			transform.Translate (Vector3.forward * Time.deltaTime * speed * (1.2f));
		
			if (lastPos.magnitude < transform.position.magnitude && transform.position.magnitude > 10) {
				BroadcastMessage ("DetachFromGroup", "collision", SendMessageOptions.DontRequireReceiver);
				Destroy (gameObject);
			}
			
						
			lastPos = transform.position;
		}
		
		if (transform.childCount == 0)
			Destroy (this.gameObject);
	}

	public virtual IEnumerator  Freeze ()
	{
		isMoving = false;

		yield return new WaitForSeconds (15);

		isMoving = true;
	}
}
