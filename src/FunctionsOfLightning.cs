/*
 * Stretches an Xffect lightning line from target to source every frame, placing it at the target,
 * scaling it to their distance and turning it toward the source.
 */
using UnityEngine;
using System;


[System.Serializable]
public class FunctionsOfLightning : MonoBehaviour
{

	
	private Xft.XffectComponent lightning;
	public Transform target;
	public Transform source;
	
	public virtual void Start()
	{
		lightning=((Xft.XffectComponent)GetComponent(typeof(Xft.XffectComponent)));
	}
	
	public virtual void Update()
	{
		
		// Skips the update once source or target has been destroyed.
		if (source && target){
		
			lightning.transform.position=target.transform.position;
			
			float dist=(source.transform.position-lightning.transform.position).magnitude;
			lightning.SetScale(new Vector2(1,dist),"line");
			
	
			Vector3 relativePos = source.transform.position - lightning.transform.position;
	
			lightning.transform.rotation = Quaternion.LookRotation(relativePos, Vector3.up);
			
		}
		
	}
	
	
	public virtual void Main(){
	}

}
