/*
 * On click, posts Resume and then StartFadeOut with the game_scene argument.
 */
using UnityEngine;

[System.Serializable]
public class ButtonRestart : MonoBehaviour
{

	public virtual void OnClick ()
	{
		NotificationCenter.DefaultCenter ().PostNotification (this, "Resume");
		NotificationCenter.DefaultCenter ().PostNotification (this, "StartFadeOut", "game_scene");
	}
}
