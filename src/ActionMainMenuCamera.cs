/*
 * Reports to Settings.ins that the main menu loaded when AnimationDone runs.
 */
using UnityEngine;

[System.Serializable]
public class ActionMainMenuCamera : MonoBehaviour
{
	public virtual void AnimationDone ()
	{
		Settings.ins.MainMenuLoaded ();
	}
}
