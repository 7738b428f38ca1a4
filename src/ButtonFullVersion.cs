/*
 * On click, logs a message and starts the upgrade purchase through ControlPurchase.ins.
 */
using UnityEngine;

[System.Serializable]
public class ButtonFullVersion : MonoBehaviour
{
	public virtual void OnClick ()
	{
		Debug.Log ("click");

		ControlPurchase.ins.BuyUpgrade ();
		return;		
	}
}
