/*
 * Shows a Unity Ads video if one is ready and handles the result. A finished ad plays the life
 * sound, posts RestoreLife, resumes the level and posts ContinueEndGame. A skipped or failed ad
 * resumes the level and posts EndGame. If no ad is ready, nothing happens.
 */
using UnityEngine;
using UnityEngine.Advertisements;


[System.Serializable]
public class ButtonShowAd : MonoBehaviour
{
	public virtual void OnClick ()
	{
		if (Advertisement.IsReady ()) {
			ShowOptions options = new ShowOptions ();
			options.resultCallback = AdCallbackHandler;
			// A null placement id shows the default placement.
			Advertisement.Show (null, options);
		}
	}

	public virtual void AdCallbackHandler (ShowResult result)
	{
		switch (result) {
			case ShowResult.Finished:
				Debug.Log ("The ad was successfully shown.");
				DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget ("life");
				NotificationCenter.DefaultCenter ().PostNotification (this, "RestoreLife");
				ControlLevel.ins.Resume ();
				NotificationCenter.DefaultCenter ().PostNotification (this, "ContinueEndGame");
				break;
			case ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				ControlLevel.ins.Resume ();
				NotificationCenter.DefaultCenter ().PostNotification (this, "EndGame");
				break;
			case ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				ControlLevel.ins.Resume ();
				NotificationCenter.DefaultCenter ().PostNotification (this, "EndGame");
				break;
		}
	}
}
