/*
 * Holds the game's audio clips and the main turret's AudioSource, and exposes the instance through
 * the static ins that Awake assigns. Start fetches the source from ControlShoot's main turret.
 */
using System;
using UnityEngine;

[Serializable]
public class ControlSound : MonoBehaviour
{
	[NonSerialized]
	public static ControlSound ins;

	public AudioSource sourceTurret;

	public AudioClip plasmaShot;

	public AudioClip plasmaShotStrong;

	public AudioClip plasmaShotFast;

	public AudioClip plasmaShotKnockback;

	public AudioClip laserShot;

	public AudioClip lightningShot;

	public AudioClip obliterator;

	public AudioClip freeze;

	public AudioClip shield;

	public AudioClip laser;

	public AudioClip lightning;

	public AudioClip push;

	public AudioClip life;

	public AudioClip plasma;

	public AudioClip getPowerup;

	public AudioClip slotsFull;

	public AudioClip gameOver;

	public AudioClip outOfPlasma;

	public AudioClip knockbackHit;

	public virtual void Awake()
	{
		ins = this;
	}

	public virtual void Start()
	{
		// This works because Unity runs the Awake of scene objects before any Start.
		sourceTurret = (AudioSource)ControlShoot.ins.turretMain.GetComponent(typeof(AudioSource));
	}
}
