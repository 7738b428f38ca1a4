using UnityEngine;

/// <summary>
/// Holds the UI slots for one player's name, score and picture, keyed by playerId.
/// </summary>
[System.Serializable]
public class ActionAvatar : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelScore;
	public UITexture picture;
	public string playerId;

	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
}
