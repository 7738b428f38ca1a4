/*
 * On click, logs the press and posts StartFadeOut with game_scene as the target scene argument.
 */
using UnityEngine;

[System.Serializable]
public class ButtonPlay : MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}

	public virtual void OnClick ()
	{
		print ("play pressed");
		NotificationCenter.DefaultCenter ().PostNotification (this, "StartFadeOut", "game_scene");
	}
}
