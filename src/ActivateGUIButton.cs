/*
 * Activate scales x and y up by 20 percent and plays an attached audio source if there is one;
 * Deactivate resets the scale to one on every axis.
 */
using UnityEngine;

[System.Serializable]
public class ActivateGUIButton : MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}

	public virtual void Activate ()
	{
		transform.localScale = new Vector3 (transform.localScale.x * 1.2f, transform.localScale.y * 1.2f, transform.localScale.z);
		if (GetComponent (typeof(AudioSource)))
			((AudioSource)GetComponent (typeof(AudioSource))).Play ();
	}

	public virtual void Deactivate ()
	{
		transform.localScale = new Vector3 (1, 1, 1);
	}
}
