/*
 * Anchors this object once, in Start, to a screen edge or centre chosen by posX and posY,
 * converted to world space through guiCamera. It is then shifted offsetX right and offsetY down,
 * with z fixed at 30.
 */
using UnityEngine;

[System.Serializable]
public class PositionGUI : MonoBehaviour
{
	public Camera guiCamera;
	public positionX posX;
	public positionY posY;
	public float offsetX;
	public float offsetY;
		
	public virtual void  Start (){
		MoveToPosition();
	}
	
	public virtual void  Update (){
		
	}
	
	public virtual void  MoveToPosition (){
		var screenPoint = Vector3.zero;
		// Screen y grows upward, so top uses Screen.height and bottom uses 0; halving uses integer
		// division, so a 1025-wide screen centres at 512.
		if (posX == positionX.left) screenPoint.x = 0;
		else if (posX == positionX.center) screenPoint.x = Screen.width/2;
		else if (posX == positionX.right) screenPoint.x = Screen.width;
		
		if (posY == positionY.top) screenPoint.y = Screen.height;
		else if (posY == positionY.middle) screenPoint.y = Screen.height/2;
		else if (posY == positionY.bottom) screenPoint.y = 0;
		
		transform.position = guiCamera.ScreenToWorldPoint(screenPoint);
		var position = transform.position;
		position.x += offsetX;
		position.y -= offsetY;
		position.z = 30;
		transform.position = position;
	}
}
