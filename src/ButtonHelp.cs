/*
 * On click, opens the URL stored under the localization key link_help.
 */
using UnityEngine;

[System.Serializable]
public class ButtonHelp : MonoBehaviour
{
	public virtual void OnClick ()
	{
		Application.OpenURL (Localization.Get ("link_help"));
	}	
}
