/*
 * At Start, removes this buy button when the game is already upgraded.
 */
using UnityEngine;

[System.Serializable]
public class ButtonMainBuyFull : MonoBehaviour
{
	
	public virtual void Start ()
	{
		if (Settings.ins.isUpgraded)
			Destroy (gameObject);
	}
}
