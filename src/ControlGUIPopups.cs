/*
 * Keeps a pool of popup windows and handles the feedback window's buttons. Toggle ignores
 * transforms not in itemsPool. Opening a closed item first closes every pooled item, so at most
 * one is open, while toggling an open item just closes it. UntoggleAll also answers a notification
 * of the same name.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ControlGUIPopups : MonoBehaviour
{
    [System.NonSerialized]
    public static ControlGUIPopups ins;
    public List<Transform> itemsPool = new List<Transform>();

    public virtual void Awake()
    {
        ins = this;
    }

    public virtual void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "UntoggleAll");
    }

    public virtual void Toggle(Transform item)
    {
        if (itemsPool.Contains(item))
        {
            if (item.gameObject.activeSelf)
                item.gameObject.SetActive(false);
            else
            {
                UntoggleAll();
                item.gameObject.SetActive(true);
            }
        }
    }
    public virtual void UntoggleAll()
    {
        foreach (Transform item in itemsPool)
        {
            item.gameObject.SetActive(false);
        }
    }
    public virtual IEnumerator FeedbackYes()
    {
        yield return new WaitForSeconds(2);

        Application.OpenURL(Settings.ins.urlGoogle);
        // Resume goes out first, and ControlLevel then sets Time.timeScale back to 1. LoadMainMenu
        // then saves the score and starts the fade to the main menu.
        NotificationCenter.DefaultCenter().PostNotification(this, "Resume");
        NotificationCenter.DefaultCenter().PostNotification(this, "LoadMainMenu");
    }
    public virtual IEnumerator FeedbackNo()
    {
        yield return new WaitForSeconds(2);

        Application.OpenURL(Localization.Get("link_feedback_form"));
        NotificationCenter.DefaultCenter().PostNotification(this, "Resume");
        NotificationCenter.DefaultCenter().PostNotification(this, "LoadMainMenu");
    }
    public virtual void FeedbackLater()
    {
        // Esse número determina em quantas rodadas a tela de feedback aparece.
        PlayerPrefs.SetInt("roundsBeforeFeedbackWindow", 2);
        NotificationCenter.DefaultCenter().PostNotification(this, "Resume");
        // Unlike the Yes and No buttons, this restarts the game scene instead of going to the main
        // menu.
        NotificationCenter.DefaultCenter().PostNotification(this, "StartFadeOut", "game_scene");
    }
}
