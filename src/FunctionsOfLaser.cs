/*
 * Stretches an Xffect line between target and source every frame: the line sits at the target, is
 * scaled to their distance and turned to face the source. Start must find the XffectComponent
 * before Update runs.
 */
using UnityEngine;
using System;


[System.Serializable]
public class FunctionsOfLaser : MonoBehaviour
{

	
	private Xft.XffectComponent laser;
	public Transform target;
	public Transform source;
	
	public virtual void Start()
	{
		laser=((Xft.XffectComponent)GetComponent(typeof(Xft.XffectComponent)));
	}
	
	public virtual void Update()
	{
		
		laser.transform.position=target.transform.position;
		
		float dist=(source.transform.position-laser.transform.position).magnitude;
		laser.SetScale(new Vector2(1,dist),"line");
		

		 Vector3 relativePos = source.transform.position - laser.transform.position;

		 laser.transform.rotation = Quaternion.LookRotation(relativePos, Vector3.up);

		
	}
	
	
	public virtual void Main(){
	}

}
