using UnityEngine;

[System.Serializable]
public class ButtonPause : MonoBehaviour
{

	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
	public virtual void OnClick ()
	{
		// Ignored after game over. Otherwise toggles between Pause and Resume.
		if (ControlLevel.ins.isGameOver)
			return;

		if (ControlLevel.ins.isPaused) 
			NotificationCenter.DefaultCenter ().PostNotification (this, "Resume");
		else 
			NotificationCenter.DefaultCenter ().PostNotification (this, "Pause");	
	}

}
