/*
 * Holds a screen name field; its enable handler does nothing.
 */
using UnityEngine;

[System.Serializable]
public class AnalyticsScreenHit : MonoBehaviour
{
	public string screenName;

	public virtual void OnEnable ()
	{
	}
}
