/*
 * Quits the application when Deactivate is called; Start and Update are empty.
 */
using UnityEngine;

[System.Serializable]
public class ButtonQuit : MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}

	public virtual void Deactivate ()
	{
		Application.Quit ();
	}
}
