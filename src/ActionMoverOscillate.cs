/*
 * While the level is unpaused, sways the object along local x around the position captured by
 * StartMovement. The offset is sine of elapsed time times speed, scaled by amplitude. Freeze
 * notifications pause the sway, and the object destroys itself once it has no children.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ActionMoverOscillate : MonoBehaviour
{
			public float speed=2;
			public float amplitude=1;
			public bool isMoving=false;
			private float startTime;
			private Vector3 startLocPos;

			public virtual void Start ()
			{
				NotificationCenter.DefaultCenter ().AddObserver (this, "Freeze");
			}
	
	public virtual void  StartMovement ()
	{ isMoving = true;
		startTime = Time.time;
		
		startLocPos = transform.localPosition;}
	
	public virtual void Update ()
	{
		if (!ControlLevel.ins.isPaused && isMoving) {
			// With speed 2 and amplitude 1, about 0.785 seconds after the start the offset is
			// sin(1.57), about 1, which is the far edge of the sway.
			transform.localPosition = (new Vector3(startLocPos.x + Mathf.Sin((Time.time - startTime) * speed) * amplitude, transform.localPosition.y, transform.localPosition.z));
			}
		
		if (transform.childCount == 0)
				Destroy (this.gameObject);
	}

	/// <summary>
	/// Stops the sway for 15 seconds; a sway that had not started yet still waits for StartMovement.
	/// </summary>
	public virtual IEnumerator  Freeze ()
	{
		bool wasMoving = isMoving;
		isMoving = false;

		yield return new WaitForSeconds (15);
		
		if (wasMoving)
			isMoving = true;
	}
}
