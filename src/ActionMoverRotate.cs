/*
 * Spins the object about its local z axis at speed degrees per second after StartMovement, while
 * the level is unpaused. Freeze pauses it for 15 seconds and resumes it only if it was spinning.
 * It destroys itself once it has no children.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ActionMoverRotate : MonoBehaviour
{
	public float speed=100;
		public bool isOrientationInwards;
		public bool isOrientationOutwards;
		public bool isMoving=false;

		public virtual void Start ()
		{
			NotificationCenter.DefaultCenter ().AddObserver (this, "Freeze");
		}

	public virtual void  StartMovement (){ isMoving = true;}

	public virtual void Update ()
	{
		if (!ControlLevel.ins.isPaused && isMoving) {
			
						transform.Rotate (Vector3.forward * Time.deltaTime * speed);
			}
		
		if (transform.childCount == 0)
				Destroy (this.gameObject);
	}

	public virtual IEnumerator  Freeze ()
	{
		bool wasMoving = isMoving;
		isMoving = false;

		yield return new WaitForSeconds (15);
		
		if (wasMoving)
			isMoving = true;
	}
}
