/*
 * On click, posts Resume and then LoadMainMenu, in that order. Start, Update and Activate are
 * empty.
 */
using UnityEngine;

[System.Serializable]
public class ButtonMainMenu : MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}

	public virtual void Activate ()
	{
	}

	public virtual void OnClick ()
	{
		NotificationCenter.DefaultCenter ().PostNotification (this, "Resume");
		NotificationCenter.DefaultCenter ().PostNotification (this, "LoadMainMenu");
	}
}
