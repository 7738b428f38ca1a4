/*
 * Shows the stored highScore preference after a localized caption on this object's UILabel;
 * PlayerPrefs gives 0 when the key is missing.
 */
using UnityEngine;

[System.Serializable]
public class HighScore : MonoBehaviour
{
	public virtual void  Start (){
		var hs = PlayerPrefs.GetInt("highScore");
		((UILabel) GetComponent( typeof(UILabel) )).text = Localization.Get("mm_label_highscore") + ": " + hs;
	}
	
	public virtual void  Update (){
	
	}
}
