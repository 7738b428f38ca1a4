/*
 * Handles a powerup button. Pressing scales it up by 1.1 and sets ControlGUI's button-hit flag,
 * and releasing undoes both. The first click records the time and posts PowerupButtonPressed with
 * the duration; later clicks are ignored.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ButtonPowerup : MonoBehaviour
{
	public float duration = .4f;
	bool isStarted = false;
	float startTime;


	public virtual IEnumerator OnPress (bool isDown)
	{
		if (isDown) {
			ControlGUI.ins.isButtonHit = true;
			transform.localScale = transform.localScale * 1.1f;
		} else {
			// The flag is cleared one frame after release, so code that reads it during the
			// release frame still sees the press.
			yield return null;

			ControlGUI.ins.isButtonHit = false;
			transform.localScale = transform.localScale / 1.1f;
		}
	}


	/// <summary>
	/// Once its duration has passed after the click, the used button leaves its slot.
	/// </summary>
	public virtual void Update ()
	{
		if (isStarted && Time.time - startTime > duration)
			NotificationCenter.DefaultCenter ().PostNotification (this, "RemoveButton");
	}

	public virtual void OnClick ()
	{
		if(!isStarted){
			startTime = Time.time;
			isStarted = true;
			NotificationCenter.DefaultCenter ().PostNotification (this, "PowerupButtonPressed", duration);
		}
	}
}
