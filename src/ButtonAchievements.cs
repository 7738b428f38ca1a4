/*
 * Click handler for an achievements button; its body is empty.
 */
using UnityEngine;

[System.Serializable]
public class ButtonAchievements : MonoBehaviour
{
	public virtual void OnClick ()
	{
	}
}
