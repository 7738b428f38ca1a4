/*
 * Plays the main menu start sound once when the menu starts, and does nothing else.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

[System.Serializable]
public class ControlMainMenu : MonoBehaviour
{
    public ControlMainMenu()
    {
    }

    public virtual void Start()
    {
        MasterAudio.PlaySoundAndForget("main_menu_start");
    }

    public virtual void Update()
    {
    }
}
