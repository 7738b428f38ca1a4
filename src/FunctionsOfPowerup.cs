/*
 * Drives a collectible powerup. Start looks up its display name through Localization, sends it
 * toward the world origin with a fixed spin, and registers for Pause and Resume. When it enters
 * the trigger of an object named SpaceStation, it is destroyed. If the PowerupButtons container
 * still has a free slot under the full or lite limit and the game is not over, it posts AddButton
 * with its button prefab. If the slots are full, it plays a sound and posts an alert.
 */
using UnityEngine;

[System.Serializable]
public class FunctionsOfPowerup : MonoBehaviour
{
	private Vector3 pausedVelocity;
	private Vector3 pausedAngularVelocity;
	public Transform powerupButton;
	public string powerupLocalizationKey;
	public string powerupName;
	public float minRequiredHazard;
	
	public virtual void  Start (){
		powerupName = Localization.Get(powerupLocalizationKey);
		// Velocity is the position times -1/4, so a powerup spawned at (8,0,0) moves at (-2,0,0),
		// and speed grows with spawn distance.
		GetComponent<Rigidbody>().velocity = transform.position / 4f * -1f;
		GetComponent<Rigidbody>().angularVelocity = new Vector3 (20, 10, 0);
		NotificationCenter.DefaultCenter().AddObserver (this, "Pause");
		NotificationCenter.DefaultCenter().AddObserver (this, "Resume");
		
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  OnTriggerEnter ( Collider collider  ){
		if (collider.gameObject.name == "SpaceStation") {
			Destroy (this.gameObject);
			var maxSlots = Settings.ins.slotsInFullVersion;
			if (!Settings.ins.isUpgraded) maxSlots = Settings.ins.slotsInLiteVersion;
			var usedSlots = GameObject.Find("PowerupButtons").transform.childCount;
			if (usedSlots < maxSlots) {
					if (powerupButton && !ControlLevel.ins.isGameOver) {
					DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("getPowerup");
					NotificationCenter.DefaultCenter().PostNotification (this, "AddButton", powerupButton);}
				} else {
					DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("slotsFull");
					NotificationCenter.DefaultCenter().PostNotification (this, "SendAlert", Localization.Get("al_label_powerup_slots_full"));
				} 
			}
		}
	}
