/*
 * Each time the window is enabled, starts a coroutine that waits one frame and then only prints a
 * log line.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WindowChallenges : MonoBehaviour
{
	public virtual void  Start (){
		
	}
	
	public virtual void  OnEnable (){
		StartCoroutine(Repos());
	}
	
	public virtual IEnumerator  Repos (){
    	yield return null;
    	print("repos grid");
	}
}
