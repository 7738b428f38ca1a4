/*
 * On click, logs the press and posts StartFadeOut with game_scene as the argument.
 */
using UnityEngine;

[System.Serializable]
public class ButtonAcceptChallenge : MonoBehaviour
{
	public virtual void OnClick ()
	{
		print ("accept challenge pressed");
		NotificationCenter.DefaultCenter ().PostNotification (this, "StartFadeOut", "game_scene");
	}
}
