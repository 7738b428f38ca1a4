/*
 * Shows the upgraded station mesh while this window is enabled, and posts ApplyMeshBasic on
 * disable so the station restores its cached mesh.
 */
using UnityEngine;

[System.Serializable]
public class WindowGetFull : MonoBehaviour
{

	public virtual void  OnEnable (){
		NotificationCenter.DefaultCenter().PostNotification (this, "ApplyMeshUpgraded");
	}
	
	public virtual void  OnDisable (){
		NotificationCenter.DefaultCenter().PostNotification (this, "ApplyMeshBasic");
	}
}
