/*
 * Click handler for a challenge-all button; its body is empty.
 */
using UnityEngine;

[System.Serializable]
public class ButtonChallengeAllFriends : MonoBehaviour
{
	public virtual void OnClick ()
	{
	}
}
