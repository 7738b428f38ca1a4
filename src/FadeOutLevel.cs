/*
 * Waits for a StartFadeOut notification, then fades a full-screen texture in over half a second
 * and loads the scene named in the notification's data once the fade is fully opaque.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeOutLevel : MonoBehaviour
{
	public Texture2D theTexture;

	public Texture2D theLoading;

	public float StartTime;

	public string scene;

	public bool isFading;

	public bool started;

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "StartFadeOut");
	}

	public virtual void StartFadeOut(Notification notification)
	{
		if (!isFading)
		{
			StartTime = Time.time;
			isFading = true;
			// Notifications that arrive while a fade is running are ignored, so the first scene
			// name wins.
			this.scene = (string)notification.data;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.depth = -10;
		if (isFading)
		{
			// Lerp clamps its factor, so alpha reaches exactly 1 after 0.5 seconds and stays
			// there.
			float alpha = Mathf.Lerp(0f, 1f, (Time.time - StartTime) * 2f);
			Color color = GUI.color;
			color.a = alpha;
			GUI.color = color;
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), theTexture);
			if (theLoading)
			{
				GUI.DrawTexture(new Rect(5f, Screen.height - 50, 128f, 32f), theLoading);
			}
			// The started flag makes the scene load happen only once, even though OnGUI runs many
			// times per frame.
			if (GUI.color.a == 1f && !started)
			{
				started = true;
				Application.LoadLevel(scene);
			}
		}
	}
}
