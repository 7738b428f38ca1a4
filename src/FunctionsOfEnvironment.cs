using UnityEngine;
using System;


[System.Serializable]
public class FunctionsOfEnvironment : MonoBehaviour
{
   	
	public Material skyboxMaterial;


	public virtual void Start()
	{
		//skybox is neccessary so that galaxy graphics dont change according to the scene position
		
		((Skybox)Camera.main.GetComponent(typeof(Skybox))).material=skyboxMaterial;

			
	}
	
	public virtual void Update()
	{
	}
	
	
	public virtual void Main(){
	}

}
