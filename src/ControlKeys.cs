using UnityEngine;

[System.Serializable]
public class ControlKeys : MonoBehaviour
{
    public ControlKeys()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // The back key on Android reports as Escape.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Application.loadedLevelName == "main_menu") // Se está no menu principal, fecha o jogo.
                Application.Quit();
            else
            { // Se está no jogo em si, volta para o menu principal.
                ControlLevel.ins.SaveScore();
                NotificationCenter.DefaultCenter().PostNotification(this, "Resume");
                NotificationCenter.DefaultCenter().PostNotification(this, "StartFadeOut", "main_menu");
            }
        }
    }
}
