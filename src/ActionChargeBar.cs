/*
 * Drives a slider charge bar. It subscribes to two notifications; a refill sets the slider to full
 * and then plays the attached animation as the alert.
 */
using UnityEngine;

[System.Serializable]
public partial class ActionChargeBar : MonoBehaviour
{

	public virtual void Start ()
	{
		NotificationCenter.DefaultCenter ().AddObserver (this, "AlertChargeBar");
		NotificationCenter.DefaultCenter ().AddObserver (this, "RefillChargeBar");
	}

	public virtual void Update ()
	{
	}

	public virtual void RefillChargeBar ()
	{
		((UISlider)GetComponent (typeof(UISlider))).value = 1;
		AlertChargeBar ();
	}

	public virtual void AlertChargeBar ()
	{
		((Animation)GetComponent (typeof(Animation))).Play ();
	}
}
