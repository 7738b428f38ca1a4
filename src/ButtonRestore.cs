/*
 * On click, asks ControlPurchase.ins to restore earlier purchases.
 */
using UnityEngine;

[System.Serializable]
public class ButtonRestore : MonoBehaviour
{
	public virtual void OnClick ()
	{
		ControlPurchase.ins.RestorePurchases ();
	}
}
