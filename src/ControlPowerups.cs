/*
 * Listens for the "PowerupButtonPressed" notification and, depending on the name of the button
 * that sent it, spawns effect prefabs at a fixed point, plays a sound and posts further
 * notifications (alerts, life restore, freeze, kill-all, shake, confuse, charge refill) for other
 * listeners. Timed powerups are tracked by integer counters that go up when an activation starts
 * and down after the notification's duration. Overlapping activations of one kind therefore stack,
 * and a shared visual such as the shield is spawned only when its count was zero and destroyed
 * only when the count returns to zero. The handler is written as a coroutine, so each wait delays
 * only its own activation.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

[System.Serializable]
public class ControlPowerups : MonoBehaviour {

	/// <summary>
	/// Set to this component in Awake, so other code can read the counters through it.
	/// </summary>
	[System.NonSerialized]
	public static ControlPowerups ins;

	/// <summary>
	/// Each counter holds how many activations of that powerup are still running, and 0 means
	/// inactive. With a duration of 5, two shield presses 2 seconds apart take the count to 1 and
	/// then 2, back to 1 at 5 seconds and to 0 at 7 seconds, when the shield is removed.
	/// </summary>
	public int isShieldActive;
	public int isPlasmaMultiActive;
	public int isPlasmaStrongActive;
	public int isPlasmaFastActive;
	public int isPlasmaKnockbackActive;
	public int isLightningActive;
	public int isLaserActive;

	public Transform enemyHolder;
	public Transform lifeEffect;
	public Transform freezeEffect;
	public Transform obliteratorEffect;
	public Transform shieldEffect;
	public Transform pushEffect;
	public Transform laserGlowEffect;
	public Transform lightningGlowEffect;
	public Transform lightningGlow;
	public Transform laserGlow;
	public Transform shield;

	/// <summary>
	/// World point where the centred effects are spawned.
	/// </summary>
	public Vector3 centerPos;

	/// <summary>
	/// Default position, used unless a serialized value replaces it when Unity loads the component.
	/// </summary>
	public ControlPowerups ()
	{
		centerPos = new Vector3 (0, 0, 1.2f);
	}

	public virtual void Awake ()
	{
		ins = this;
	}

	public virtual void Start ()
	{
		// Subscribes under the same name as the handler below.
		NotificationCenter.DefaultCenter ().AddObserver (this, "PowerupButtonPressed");
	}

	public virtual IEnumerator PowerupButtonPressed (Notification notification)
	{
		// The cast throws if the sender is not a ButtonPowerup. Null data converts to a duration
		// of 0, which ends timed powerups on the next frame.
		ButtonPowerup sender = (ButtonPowerup)notification.sender;
		float duration = System.Convert.ToSingle (notification.data);

		// Matches the full GameObject name, including the "(Clone)" suffix that Unity adds to
		// instantiated copies. Any other name matches no case, so nothing happens.
		switch (sender.name) {

		case "button_powerup_life(Clone)":
			Instantiate (lifeEffect, centerPos, Quaternion.identity);
			MasterAudio.PlaySoundAndForget ("life");
			// The life is restored only after the effect has played for 1.1 seconds.
			yield return new WaitForSeconds (1.1f);
			NotificationCenter.DefaultCenter ().PostNotification (this, "RestoreLife");
			break;

		case "button_powerup_freeze(Clone)":
			NotificationCenter.DefaultCenter ().PostNotification (this, "Freeze");
			MasterAudio.PlaySoundAndForget ("freeze");
			NotificationCenter.DefaultCenter ().PostNotification (this, "SendAlert", Localization.Get ("al_label_powerup_freeze"));
			break;

		case "button_powerup_obliterator(Clone)":
			Instantiate (obliteratorEffect, centerPos, Quaternion.identity);
			// The delay lets the effect build up before enemies are killed and the screen shakes.
			yield return new WaitForSeconds (0.8f);
			NotificationCenter.DefaultCenter ().PostNotification (this, "KillAll");
			NotificationCenter.DefaultCenter ().PostNotification (this, "Shake");
			MasterAudio.PlaySoundAndForget ("obliterator");
			NotificationCenter.DefaultCenter ().PostNotification (this, "SendAlert", Localization.Get ("al_label_powerup_obliterator"));
			break;

		case "button_powerup_shield(Clone)":
			NotificationCenter.DefaultCenter ().PostNotification (this, "SendAlert", Localization.Get ("al_label_powerup_shield"));
			// Spawns the shield only for the first overlapping activation, so stacking keeps a
			// single visual.
			if (isShieldActive == 0)
				shield = Instantiate (shieldEffect, centerPos, Quaternion.identity);
			isShieldActive++;
			MasterAudio.PlaySoundAndForget ("shield");
			yield return new WaitForSeconds (duration);
			if (isShieldActive > 0)
				isShieldActive--;
			// The shield is removed only when the last activation ends. The Unity object check
			// skips a shield that has already been destroyed.
			if (isShieldActive == 0 && shield)
				Destroy (shield.gameObject);
			break;

		case "button_powerup_push(Clone)":
			NotificationCenter.DefaultCenter ().PostNotification (this, "SendAlert", Localization.Get ("al_label_powerup_push"));
			Instantiate (pushEffect, centerPos, Quaternion.identity);
			MasterAudio.PlaySoundAndForget ("push");
			yield return new WaitForSeconds (0.5f);
			NotificationCenter.DefaultCenter ().PostNotification (this, "ConfuseEnemy");
			break;

		case "button_powerup_laser(Clone)":
			NotificationCenter.DefaultCenter ().PostNotification (this, "SendAlert", Localization.Get ("al_label_powerup_laser"));
			if (isLaserActive == 0) {
				// The glow is parented to the main turret so it follows the turret.
				laserGlow = Instantiate (laserGlowEffect, ControlShoot.ins.turretMain.position, Quaternion.identity);
				laserGlow.parent = ControlShoot.ins.turretMain;
			}
			isLaserActive++;
			MasterAudio.PlaySoundAndForget ("laser");
			yield return new WaitForSeconds (duration);
			isLaserActive--;
			if (isLaserActive == 0 && laserGlow)
				Destroy (laserGlow.gameObject);
			break;

		case "button_powerup_lightning(Clone)":
			NotificationCenter.DefaultCenter ().PostNotification (this, "SendAlert", Localization.Get ("al_label_powerup_lightning"));
			// Spawns the glow on the first activation and raises the count. This case has no timed
			// end.
			if (isLightningActive == 0) {
				lightningGlow = Instantiate (lightningGlowEffect, ControlShoot.ins.turretMain.position, Quaternion.identity);
				lightningGlow.parent = ControlShoot.ins.turretMain;
			}
			isLightningActive++;
			MasterAudio.PlaySoundAndForget ("lightning");
			break;

		// Each plasma variant refills the charge bar and keeps its counter raised for the
		// duration.
		case "button_powerup_plasma_multi(Clone)":
			NotificationCenter.DefaultCenter ().PostNotification (this, "SendAlert", Localization.Get ("al_label_powerup_plasma_multi"));
			NotificationCenter.DefaultCenter ().PostNotification (this, "RefillChargeBar");
			MasterAudio.PlaySoundAndForget ("plasma");
			isPlasmaMultiActive++;
			yield return new WaitForSeconds (duration);
			isPlasmaMultiActive--;
			break;

		case "button_powerup_plasma_strong(Clone)":
			NotificationCenter.DefaultCenter ().PostNotification (this, "SendAlert", Localization.Get ("al_label_powerup_plasma_strong"));
			NotificationCenter.DefaultCenter ().PostNotification (this, "RefillChargeBar");
			MasterAudio.PlaySoundAndForget ("plasma");
			isPlasmaStrongActive++;
			yield return new WaitForSeconds (duration);
			isPlasmaStrongActive--;
			break;

		case "button_powerup_plasma_fast(Clone)":
			NotificationCenter.DefaultCenter ().PostNotification (this, "SendAlert", Localization.Get ("al_label_powerup_plasma_fast"));
			NotificationCenter.DefaultCenter ().PostNotification (this, "RefillChargeBar");
			MasterAudio.PlaySoundAndForget ("plasma");
			isPlasmaFastActive++;
			yield return new WaitForSeconds (duration);
			isPlasmaFastActive--;
			break;

		case "button_powerup_plasma_knockback(Clone)":
			NotificationCenter.DefaultCenter ().PostNotification (this, "SendAlert", Localization.Get ("al_label_powerup_plasma_knockback"));
			NotificationCenter.DefaultCenter ().PostNotification (this, "RefillChargeBar");
			MasterAudio.PlaySoundAndForget ("plasma");
			isPlasmaKnockbackActive++;
			yield return new WaitForSeconds (duration);
			isPlasmaKnockbackActive--;
			break;
		}
	}
}
