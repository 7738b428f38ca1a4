/*
 * Turns a quick tap on an enemy into a shot from the turret. When a touch begins, Update raycasts
 * from the pointer and keeps the enemy hit whose screen position is nearest the touch. It then
 * opens a 0.2 second release window through ListenForReleaseTap. If the touch ends inside that
 * window, close to where it started, Shoot fires lightning, laser or plasma, chosen from the
 * ControlPowerups counters. Plasma draws from the chargeBar slider, which Update refills every
 * frame. The target (hit), the press counter and the window flag are shared between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;

[Serializable]
public partial class ControlShoot : MonoBehaviour
{
	public bool isListeningForReleaseTap;

	/// <summary>
	/// The enemy chosen on touch-down and used by Shoot and GenerateShot; it is cleared at each new
	/// press and after each release.
	/// </summary>
	public RaycastHit hit;

	/// <summary>
	/// Increments for every press whose raycast hit anything, and serves as the id of that press's
	/// release window.
	/// </summary>
	public int touchCount;

	public Vector2 touchStartPos;

	public Transform plasmaShot;

	public Transform laserShot;

	public Transform lightningShot;

	public Transform turretMain;

	public Transform turretSecondary;

	public float plasmaShotDamage;

	public float plasmaShotSpeed;

	public float plasmaShotMass;

	public Material beamMat;

	public Transform chargeBar;

	/// <summary>
	/// Each plasma shot removes chargeConsume / 100 from the slider value, so 10 costs 0.1.
	/// </summary>
	public float chargeConsume;

	/// <summary>
	/// Update adds chargeRate / 100 per second to the slider value, so a rate of 5 adds 0.05 each
	/// second.
	/// </summary>
	public float chargeRate;

	[NonSerialized]
	public static ControlShoot ins;

	/// <summary>
	/// Keeps the out-of-plasma sound and alert from repeating on every failed shot until a shot
	/// succeeds again.
	/// </summary>
	private bool isOutOfPlasma;

	public virtual void Awake()
	{
		// ControlSound.Start reads ins.turretMain, so it relies on this Awake having run first.
		ins = this;
	}

	public virtual void Start()
	{
		// The upgrade makes shots 10% cheaper and refilling 20% faster: a consume of 10 becomes 9
		// and a rate of 5 becomes 6.
		if (Settings.ins.isUpgraded)
		{
			chargeConsume *= 0.9f;
			chargeRate *= 1.2f;
		}
	}

	public virtual void Update()
	{
		Touch touch = default(Touch);
		// With two or more touches the second touch is used, not the first.
		if (Input.touchCount == 1)
		{
			touch = Input.GetTouch(0);
		}
		if (Input.touchCount > 1)
		{
			touch = Input.GetTouch(1);
		}
		if (touch.phase == TouchPhase.Began && !ControlGUI.ins.isButtonHit)
		{
			touchStartPos = Input.mousePosition;
			hit = default(RaycastHit);
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] hits = Physics.RaycastAll(ray, 100f);
			if (hits.Length > 0)
			{
				for (int i = 0; i < hits.Length; i++)
				{
					// Only enemies are kept, and a later one replaces the current one only if it
					// is closer to the touch on screen.
					if (hit.transform)
					{
						if (hits[i].transform.gameObject.tag == "enemy" && (Camera.main.WorldToScreenPoint(hits[i].transform.position) - (Vector3)touch.position).magnitude < (Camera.main.WorldToScreenPoint(hit.transform.position) - (Vector3)touch.position).magnitude)
						{
							hit = hits[i];
						}
					}
					else if (hits[i].transform.gameObject.tag == "enemy")
					{
						hit = hits[i];
					}
				}
				// The counter advances even if no enemy was among the hits; the release then does
				// nothing, because hit.transform is empty.
				touchCount++;
				StartCoroutine(ListenForReleaseTap(touchCount));
			}
		}
		if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && !ControlGUI.ins.isButtonHit && isListeningForReleaseTap && hit.transform && !ControlLevel.ins.isGameOver)
		{
			// This only counts as a tap if the pointer moved less than twice Settings.ins.point;
			// with a point of 10, less than 20.
			if ((touchStartPos - (Vector2)Input.mousePosition).magnitude < Settings.ins.point * 2f)
			{
				Shoot();
			}
			hit = default(RaycastHit);
		}
		((UISlider)chargeBar.GetComponent(typeof(UISlider))).value = ((UISlider)chargeBar.GetComponent(typeof(UISlider))).value + Time.deltaTime / 100f * chargeRate;
	}

	public virtual IEnumerator ListenForReleaseTap(int pressNumber)
	{
		isListeningForReleaseTap = true;
		yield return new WaitForSeconds(0.2f);
		// Only the newest press may close the window. For a press at 0 s and another at 0.15 s,
		// the first coroutine finds the counter changed at 0.2 s and leaves the flag set, and the
		// second clears it at 0.35 s.
		if (pressNumber == touchCount)
		{
			isListeningForReleaseTap = false;
		}
	}

	public virtual void Shoot()
	{
		FunctionsOfEnemy functionsOfEnemy = (FunctionsOfEnemy)hit.transform.GetComponent(typeof(FunctionsOfEnemy));
		// Lightning takes priority but is skipped for an enemy that already has lightning
		// connected. That case falls through to laser or plasma.
		if (ControlPowerups.ins.isLightningActive != 0 && !functionsOfEnemy.connectedLightning)
		{
			StartCoroutine(functionsOfEnemy.LightningHit(turretMain));
			ControlPowerups.ins.isLightningActive--;
			if (ControlPowerups.ins.isLightningActive == 0)
			{
				Destroy(ControlPowerups.ins.lightningGlow.gameObject);
			}
			MasterAudio.PlaySoundAndForget("lightningShot", 1f);
		}
		else if (ControlPowerups.ins.isLaserActive != 0)
		{
			// While the laser is active, tapping an enemy that already has a laser connected fires
			// nothing.
			if (!functionsOfEnemy.connectedLaser)
			{
				Transform laser = Instantiate(laserShot);
				((FunctionsOfLaser)laser.GetComponent(typeof(FunctionsOfLaser))).source = turretMain;
				((FunctionsOfLaser)laser.GetComponent(typeof(FunctionsOfLaser))).target = hit.transform;
				functionsOfEnemy.LaserHit(laser);
				MasterAudio.PlaySoundAndForget("laserShot", 1f);
			}
		}
		else
		{
			float remainingCharge = ((UISlider)chargeBar.GetComponent(typeof(UISlider))).value - chargeConsume / 100f;
			// The shot needs strictly positive charge left afterwards: a slider at 0.1 with a cost
			// of 10 leaves 0, so it is refused.
			if (!(remainingCharge > 0f))
			{
				if (!isOutOfPlasma)
				{
					MasterAudio.PlaySoundAndForget("outOfPlasma", 1f);
					NotificationCenter.DefaultCenter().PostNotification(this, "AlertChargeBar");
				}
				isOutOfPlasma = true;
				ControlGUI.ins.TriggerHelpChargeBar();
				// Returning here leaves isListeningForReleaseTap set until the coroutine clears
				// it.
				return;
			}
			((UISlider)chargeBar.GetComponent(typeof(UISlider))).value = ((UISlider)chargeBar.GetComponent(typeof(UISlider))).value - chargeConsume / 100f;
			isOutOfPlasma = false;
			GenerateShot(turretMain.position);
			if (ControlPowerups.ins.isPlasmaMultiActive != 0)
			{
				// The second shot costs no extra charge.
				GenerateShot(turretSecondary.position);
			}
		}
		isListeningForReleaseTap = false;
	}

	/// <summary>
	/// Sends one plasma shot from position toward the enemy being shot; the active plasma power-ups
	/// make it stronger (double damage), faster (double speed) or heavier (knockback).
	/// </summary>
	public virtual void GenerateShot(Vector3 position)
	{
		Transform shot = Instantiate(plasmaShot, position, Quaternion.identity);
		float damage = plasmaShotDamage;
		float speed = plasmaShotSpeed;
		float mass = plasmaShotMass;
		string sound = "plasmaShot";
		// When several power-ups are active their effects stack, but the sound of the last one
		// checked wins: knockback over fast over strong.
		if (ControlPowerups.ins.isPlasmaStrongActive != 0)
		{
			damage *= 2f;
			sound = "plasmaShotStrong";
		}
		if (ControlPowerups.ins.isPlasmaFastActive != 0)
		{
			speed *= 2f;
			sound = "plasmaShotFast";
		}
		if (ControlPowerups.ins.isPlasmaKnockbackActive != 0)
		{
			mass += 1000f;
			sound = "plasmaShotKnockback";
		}
		((FunctionsOfProjectile)shot.GetComponent(typeof(FunctionsOfProjectile))).damage = damage;
		shot.GetComponent<Rigidbody>().mass = mass;
		// The shot aims at the target's position at the moment of firing. It needs hit to still be
		// set, which holds because Update clears it only after Shoot returns.
		shot.GetComponent<Rigidbody>().velocity = (hit.transform.position - position).normalized * speed;
		MasterAudio.PlaySoundAndForget(sound, 1f);
	}
}
