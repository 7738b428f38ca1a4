/*
 * Orbits the camera rig around the station from one-finger swipes. Horizontal drag turns the rig
 * about its up axis, and vertical drag moves it between camFloor and camCeil. On release, the last
 * delta becomes momentum that decays each frame and bounces back at the height limits. The main
 * camera always looks at the station, and Explosion or Shake plays a shake animation.
 */
using UnityEngine;
using UnityEngine.Advertisements;

[System.Serializable]
public class ControlCameraMovement : MonoBehaviour
{
	public bool slideStarted = false;
	public Vector2 prevTouchPos;
	public Vector2 deltaTouchPos;

	public Transform spaceStation;
	public Transform cameraRig;
	public Transform cameraShaker;
	public float angleSpeed;
	public float angle;
	public Vector3 movement;
	public float camFloor;
	public float camCeil;

	[System.NonSerialized]
	public static ControlCameraMovement ins;

	public virtual void Awake ()
	{
		ins = this;
	}

	public virtual void Start ()
	{
		NotificationCenter.DefaultCenter ().AddObserver (this, "Explosion");
		NotificationCenter.DefaultCenter ().AddObserver (this, "Shake");
	}


	public virtual void Update ()
	{
		if(Input.touchCount>=1)
		if (Input.GetTouch (0).phase == TouchPhase.Began)			
			if (!ControlLevel.ins.isPaused && !ControlLevel.ins.isGameOver) {
				slideStarted = true;
				prevTouchPos = Input.mousePosition;
				deltaTouchPos = Vector2.zero;
			}

		if(Input.touchCount>=1)
		if (Input.GetTouch (0).phase == TouchPhase.Moved)	
		if (slideStarted) {					
						
			
			// The delta is refreshed only when the finger has moved, so a still finger keeps the
			// previous frame's delta.
			if(prevTouchPos != Input.GetTouch (0).position){
				deltaTouchPos = prevTouchPos - Input.GetTouch (0).position;				
				prevTouchPos = Input.GetTouch(0).position;				
			}
			
			// Delta is the previous position minus the current one. A finger moving 50 pixels
			// right with point 5 gives delta.x -50, which rotates the rig +10 degrees; 50 pixels
			// up lowers it by 1 unit.
			cameraRig.Rotate (Vector3.up, -deltaTouchPos.x / Settings.ins.point);
			cameraRig.Translate (Vector3.up * deltaTouchPos.y / (Settings.ins.point * 10));
			
			if (cameraRig.position.y < camFloor)
				cameraRig.position = new Vector3 (cameraRig.position.x, camFloor, cameraRig.position.z);
			
			if (cameraRig.position.y > camCeil)
				cameraRig.position = new Vector3 (cameraRig.position.x, camCeil, cameraRig.position.z);		
		}
		
		if(Input.touchCount>=1)
		if (Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetTouch (0).phase == TouchPhase.Canceled) {			
			if (slideStarted) {
				slideStarted = false;				
				// On release, the last per-frame delta becomes the coasting speed.
				angle = -deltaTouchPos.x / Settings.ins.point;
				movement = Vector3.up * deltaTouchPos.y / (Settings.ins.point * 10);
			}
		}
		
		if (!slideStarted) {
			// The decay is scaled by frame time: rotation shrinks about 2·deltaTime per frame and
			// height movement about 5·deltaTime.
			angle = Mathf.Lerp (angle, 0, Time.deltaTime * 2);
			movement = Vector3.Lerp (movement, Vector3.zero, Time.deltaTime * 5);
			
			if (cameraRig.position.y < camFloor || cameraRig.position.y > camCeil) {
				if (cameraRig.position.y < camFloor)
					cameraRig.position = new Vector3 (cameraRig.position.x, camFloor, cameraRig.position.z);
				if (cameraRig.position.y > camCeil)
					cameraRig.position = new Vector3 (cameraRig.position.x, camCeil, cameraRig.position.z);
				// Reverses and halves the height momentum so the rig bounces off the limit.
				movement = -movement / 2;

			}
			
			cameraRig.Rotate (Vector3.up, angle);
			cameraRig.Translate (movement);
		}
		
		
		Camera.main.transform.LookAt(spaceStation.position);
	}

	public virtual void Explosion ()
	{
		Shake ();
	}

	public virtual void Shake ()
	{
		cameraShaker.GetComponent<Animation> () ["CameraShake"].speed = 2;
		cameraShaker.GetComponent<Animation> ().Play ();
	}

	/// <summary>
	/// Cancels any drag and sets a fixed coasting spin of 0.2 degrees per frame.
	/// </summary>
	public virtual void Pause ()
	{
		slideStarted = false;
		angle = 0.2f;
	}
}
