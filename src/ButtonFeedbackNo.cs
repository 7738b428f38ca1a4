/*
 * On click, broadcasts FeedbackNo to the ControlGUIPopups object and its children.
 */
using UnityEngine;

[System.Serializable]
public class ButtonFeedbackNo : MonoBehaviour
{
	public virtual void OnClick ()
	{
		ControlGUIPopups.ins.BroadcastMessage ("FeedbackNo");
	}
}
