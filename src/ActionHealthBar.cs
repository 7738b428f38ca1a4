/*
 * Shows station health on a slider; each RefreshBar notification sets the value to life over
 * maxLife, so 30 of 120 gives 0.25.
 */
using UnityEngine;

[System.Serializable]
public class ActionHealthBar : MonoBehaviour
{
	public FunctionsOfStation functionsOfStation;
	private UISlider slider;

	public virtual void Start ()
	{
		slider = (UISlider)GetComponent (typeof(UISlider));
		NotificationCenter.DefaultCenter ().AddObserver (this, "RefreshBar");
	}

	public virtual void Update ()
	{
	}

	public virtual void RefreshBar ()
	{
		slider.value = (float)functionsOfStation.life / functionsOfStation.maxLife;
	}
}
