/*
 * On click, resumes the level and then posts the EndGame notification.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ButtonDontShowAd : MonoBehaviour
{
	public virtual void OnClick ()
	{
		ControlLevel.ins.Resume ();
		NotificationCenter.DefaultCenter ().PostNotification (this, "EndGame");
	}
}
