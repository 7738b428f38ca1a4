/*
 * Drives the in-game HUD: the score, alert, wave and power-up labels, the row of power-up buttons,
 * and the pause, game-over, help and ad windows. Awake publishes the instance through ins. Start
 * picks the pause and game-over windows, restores the one-time help flags, registers for
 * notifications named after the handlers below, and lays out the slots. AddButton and RemoveButton
 * change the button row, and each change re-runs SortButtons. The pause button's collider is
 * turned off while a help or ad window is open, and ContinueEndGame turns it back on.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public partial class ControlGUI : MonoBehaviour
{
    [System.NonSerialized]
    public static ControlGUI ins;
    public GameObject scoreText;
    public GameObject alertText;
    public GameObject waveText;
    public GameObject powerupAlertText;
    public GameObject buttonPause;
    public GameObject slotHolder;
    public Transform slotPrefab;
    private GameObject actualGameOverGUIWindow;
    private GameObject actualPauseGUIWindow;
    public GameObject guiWindowGameOverDefault;
    public GameObject guiWindowGameOverGetFull;
    public GameObject guiWindowGameoverFeedback;
    public GameObject guiWindowPauseDefault;
    public GameObject guiWindowPauseGetFull;
    public GameObject guiWindowHelpChargeBar;
    public GameObject guiWindowHelpPowerups;
    public GameObject guiWindowShowAd;
    public bool isButtonHit = false;
    private bool isHelpPowerupsTriggered = false;
    private bool isHelpChargeBarTriggered = false;
    private Transform slot;
    private GameObject icon;
    public virtual void Awake()
    {
        ins = this;
    }
    public virtual IEnumerator Start()
    {
        // Define qual menu mostrar no game over e de pause.
        if (!Settings.ins.isUpgraded)
            actualPauseGUIWindow = guiWindowPauseGetFull;
        else
            actualPauseGUIWindow = guiWindowPauseDefault;
        // GetInt returns 0 for a missing key, so the feedback window is chosen on the first run.
        // ControlLevel.GameOver lowers the counter each round, so after FeedbackLater stores 2 it
        // reaches 0 after two game overs, and the next scene start shows the window again.
        if (PlayerPrefs.GetInt("roundsBeforeFeedbackWindow") == 0)
            actualGameOverGUIWindow = guiWindowGameoverFeedback;
        else if (!Settings.ins.isUpgraded)
            actualGameOverGUIWindow = guiWindowGameOverGetFull;
        else
            actualGameOverGUIWindow = guiWindowGameOverDefault;
        // A flag stored as nonzero means that help window was already shown, so it stays hidden in
        // later sessions; a missing key leaves the flag false.
        if (PlayerPrefs.HasKey("isHelpPowerupsTriggered") && PlayerPrefs.GetInt("isHelpPowerupsTriggered") != 0)
            isHelpPowerupsTriggered = true;
        if (PlayerPrefs.HasKey("isHelpChargeBarTriggered") && PlayerPrefs.GetInt("isHelpChargeBarTriggered") != 0)
            isHelpChargeBarTriggered = true;

        NotificationCenter.DefaultCenter().AddObserver(this, "UpdateScore");
        NotificationCenter.DefaultCenter().AddObserver(this, "SendAlert");
        NotificationCenter.DefaultCenter().AddObserver(this, "SendWaveAlert");
        NotificationCenter.DefaultCenter().AddObserver(this, "AddButton");
        NotificationCenter.DefaultCenter().AddObserver(this, "RemoveButton");
        NotificationCenter.DefaultCenter().AddObserver(this, "ShowAdWindow");
        NotificationCenter.DefaultCenter().AddObserver(this, "ContinueEndGame");

        SetSlots();

        yield return new WaitForSeconds(0.7f);
        NotificationCenter.DefaultCenter().PostNotification(this, "SendAlert", Localization.Get("al_label_start"));
    }
    public virtual void ContinueEndGame()
    {
        buttonPause.GetComponent<Collider>().enabled = true;
    }
    public virtual void ShowAdWindow()
    {
        Debug.Log("adverisemets");
        ControlGUIPopups.ins.Toggle(guiWindowShowAd.transform);
        // The ad window opens through ControlGUIPopups, which first closes any other pooled popup.
        // Locking the pause button keeps the pause window from opening over it until
        // ContinueEndGame.
        buttonPause.GetComponent<Collider>().enabled = false;
        ControlLevel.ins.Pause();
    }
    public virtual void TriggerHelpPowerups()
    {
        // AddButton calls this on every pickup, so only the first call ever shows the window and
        // pauses the level.
        if (!isHelpPowerupsTriggered)
        {
            guiWindowHelpPowerups.SetActive(true);
            ControlLevel.ins.Pause();
            buttonPause.GetComponent<Collider>().enabled = false;
            isHelpPowerupsTriggered = true;
            PlayerPrefs.SetInt("isHelpPowerupsTriggered", 1);
        }
    }
    public virtual void TriggerHelpChargeBar()
    {
        if (!isHelpChargeBarTriggered)
        {
            guiWindowHelpChargeBar.SetActive(true);
            ControlLevel.ins.Pause();
            buttonPause.GetComponent<Collider>().enabled = false;
            isHelpChargeBarTriggered = true;
            PlayerPrefs.SetInt("isHelpChargeBarTriggered", 1);
        }
    }
    public virtual void GameOver()
    {
        slotHolder.SetActive(false);
        buttonPause.SetActive(false);
        actualGameOverGUIWindow.SetActive(true);
    }
    public virtual void Pause()
    {
        actualPauseGUIWindow.SetActive(true);
        slotHolder.SetActive(false);
    }
    public virtual void Resume()
    {
        actualPauseGUIWindow.SetActive(false);
        slotHolder.SetActive(true);
    }
    public virtual void AddButton(Notification noti)
    {
        // The notification data must be the button prefab Transform and its sender a
        // FunctionsOfPowerup; any other types make these casts throw InvalidCastException.
        var buttonPrefab = (Transform)noti.data;
        var powerup = (FunctionsOfPowerup)noti.sender;
        SendWeaponAlert(powerup.gameObject);
        // The button goes under the object named PowerupButtons, which SortButtons also looks up
        // by name, and SortButtons sets its position.
        GameObject newButton = NGUITools.AddChild(GameObject.Find("PowerupButtons"), buttonPrefab.gameObject);
        newButton.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        SortButtons();
        TriggerHelpPowerups();
    }
    /// <summary>
    /// Lays out one slot per available slot, 85 apart like the buttons that fill them.
    /// </summary>
    public virtual void SetSlots()
    {
        // The count comes from the lite or full setting, chosen by the upgrade flag; for example,
        // 3 slots land at x = 0, 85 and 170 under slotHolder.
        int slotCount = Settings.ins.slotsInLiteVersion;
        if (Settings.ins.isUpgraded)
            slotCount = Settings.ins.slotsInFullVersion;
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < slotCount; i++)
        {
            slot = NGUITools.AddChild(slotHolder, slotPrefab.gameObject).transform;
            slot.localPosition = pos;
            pos.x += 85;
        }
    }
    public virtual void SendWeaponAlert(GameObject powerup)
    {
        ((UILabel)powerupAlertText.GetComponent(typeof(UILabel))).text = ((FunctionsOfPowerup)powerup.GetComponent(typeof(FunctionsOfPowerup))).powerupName;
    }
    /// <summary>
    /// UpdateScore, SendAlert and SendWaveAlert each write noti.data.ToString() into their label,
    /// so the posted data must not be null.
    /// </summary>
    public virtual void UpdateScore(Notification noti)
    {
        ((UILabel)scoreText.GetComponent(typeof(UILabel))).text = noti.data.ToString();
    }
    public virtual void SendAlert(Notification noti)
    {
        ((UILabel)alertText.GetComponent(typeof(UILabel))).text = noti.data.ToString();
    }
    public virtual void SendWaveAlert(Notification noti)
    {
        ((UILabel)waveText.GetComponent(typeof(UILabel))).text = noti.data.ToString();
    }
    /// <summary>
    /// Places every child of PowerupButtons in sibling order from x = 0, matching the slot spacing.
    /// GameObject.Find returns null when no active object has that name.
    /// </summary>
    public virtual void SortButtons()
    {
        Transform buttons = GameObject.Find("PowerupButtons").transform;
        Vector3 pos = Vector3.zero;
        foreach (Transform button in buttons)
        {
            button.transform.localPosition = pos;
            pos.x += 85;
        }
    }
    public virtual IEnumerator RemoveButton(Notification noti)
    {
        var sender = (Component)noti.sender;
        GameObject button = sender.gameObject;
        // Destroy takes effect only at the end of the frame. Sorting at once would still count the
        // removed button and leave a gap, so waiting one frame lets SortButtons see the shortened
        // child list.
        Destroy(button);
        yield return null;
        SortButtons();
    }
}
