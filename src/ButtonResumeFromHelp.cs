/*
 * On click, resumes the level and re-enables the pause button's collider so it can be clicked
 * again.
 */
using UnityEngine;

[System.Serializable]
public class ButtonResumeFromHelp : MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}

	public virtual void OnClick ()
	{
		ControlLevel.ins.Resume ();
		ControlGUI.ins.buttonPause.GetComponent<Collider> ().enabled = true;
	}
}
