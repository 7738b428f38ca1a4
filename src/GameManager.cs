/*
 * Keeps one GameManager across scene loads: any extra copy destroys its own GameObject in Awake,
 * and the survivor is marked DontDestroyOnLoad.
 */
using UnityEngine;

[System.Serializable]
public class GameManager : MonoBehaviour
{
	public virtual void  Awake (){
			if (FindObjectsOfType(typeof(GameManager)).Length > 1) {
				Destroy(gameObject);
				return;
			}
			DontDestroyOnLoad(this);
		}
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
	}
}
