/*
 * Click handler for a leaderboard button; its body is empty.
 */
using UnityEngine;

[System.Serializable]
public class ButtonLeaderboard : MonoBehaviour
{
	public virtual void OnClick ()
	{
	}	
}
