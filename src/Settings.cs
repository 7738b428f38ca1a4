/*
 * Holds app-wide settings as a persistent singleton: Awake keeps the first instance in ins and
 * destroys later copies. Start sets point to one percent of screen width. It then picks the system
 * language if Localization knows it, else English. It also creates default preferences and sets
 * isUpgraded whenever the isUpgraded key exists, whatever its value.
 */
using UnityEngine;

[System.Serializable]
public class Settings : MonoBehaviour
{
	[System.NonSerialized]
	public static Settings ins;
	public string version;
	public string appID;
	public string urlApple;
	public string urlGoogle;
	public float point;
	public bool isUpgraded;
	public int slotsInFullVersion;
	public int slotsInLiteVersion;
	
	public virtual void  Awake (){
		if (ins) Destroy(gameObject);
			else {
			ins = this;
			DontDestroyOnLoad(gameObject);
			}
	}
	
	public virtual void  Start (){
		point = Screen.width/100f;
		print ("starting init: " + Application.systemLanguage);
		//set language
		Localization.language = "English";
		var stringOnlanguages=Localization.knownLanguages;
		foreach (string ua in stringOnlanguages) 
		{
			if (ua == Application.systemLanguage.ToString()) Localization.language = ua;
		}

		//create playerprefs
		if (!PlayerPrefs.HasKey("roundsBeforeFeedbackWindow")) PlayerPrefs.SetInt("roundsBeforeFeedbackWindow", 2);
		if (!PlayerPrefs.HasKey("highScore")) PlayerPrefs.SetInt("highScore", 0);
		
		if (PlayerPrefs.HasKey("isUpgraded")) isUpgraded = true;
		else isUpgraded = false;
	}
	
	public virtual void  MainMenuLoaded (){
		print("end of intro anim");
	}
}
