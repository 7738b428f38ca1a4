/*
 * Turns the object by -1.5 degrees about z every frame, so its speed depends on frame rate.
 */
using UnityEngine;

[System.Serializable]
public class LoaderRotate : MonoBehaviour
{
	public virtual void  Start (){
		
		
	}
	
	public virtual void  Update (){
		transform.Rotate(new Vector3(0,0,-1.5f));
	}
}
