/*
 * On click, calls FeedbackLater on the ControlGUIPopups singleton.
 */
using UnityEngine;

[System.Serializable]
public class ButtonFeedbackLater : MonoBehaviour
{
	public virtual void OnClick ()
	{
		ControlGUIPopups.ins.FeedbackLater ();
	}
}
