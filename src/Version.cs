/*
 * Writes "v" plus Settings.version to this object's UILabel, adding PRO when upgraded;
 * Settings.ins must already exist when Start runs.
 */
using UnityEngine;

[System.Serializable]
public class Version : MonoBehaviour
{
	public virtual void  Start (){
		var version = "v" + Settings.ins.version;
		if (Settings.ins.isUpgraded) version += " PRO";
		((UILabel) GetComponent( typeof(UILabel) )).text = version;
	}
	
	public virtual void  Update (){
	
	}
}
