/*
 * On click, logs a message and posts the UntoggleAll notification; Start and Update are empty.
 */
using UnityEngine;

[System.Serializable]
public class ButtonLoginGPGS : MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}

	public virtual void OnClick ()
	{
		print ("login gpgs");
		NotificationCenter.DefaultCenter ().PostNotification (this, "UntoggleAll");
	}
}
