/*
 * Holds a button name field; its click handler does nothing.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AnalyticsButtonEventHit : MonoBehaviour
{
	public string buttonName;

	public virtual void OnClick ()
	{
	}
}
