/*
 * Declares empty Start, Update and Deactivate handlers for a rate button.
 */
using UnityEngine;

[System.Serializable]
public class ButtonRate : MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}


	public virtual void Deactivate ()
	{
	}
}
