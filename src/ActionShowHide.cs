/*
 * On click, toggles the assigned popup through ControlGUIPopups, or untoggles all popups when none
 * is assigned.
 */
using UnityEngine;

[System.Serializable]
public class ActionShowHide : MonoBehaviour
{
	public Transform itemToToggle;

	public virtual void Start ()
	{
	}

	public virtual void OnClick ()
	{
		if (itemToToggle != null) {
			ControlGUIPopups.ins.Toggle (itemToToggle);
		} else {
			ControlGUIPopups.ins.UntoggleAll ();
		}
	}
}
