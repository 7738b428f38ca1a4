/*
 * Holds the round state, published through ins: score, combo bookkeeping, kill counts, and the
 * pause and game-over flags. Start spawns a random environment, loads the lifetime kill count,
 * turns off collisions between layers 10 and 11, registers for notifications named after the
 * handlers below, and adds the two bonus objects only when upgraded. EnemyKilled adds each enemy's
 * maxLife to the score and starts a combo timer. GameOver, LoadMainMenu and the Escape key handler
 * all save progress through SaveScore.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ControlLevel : MonoBehaviour
{
    [System.NonSerialized]
    public static ControlLevel ins;
    public Transform[] environments;
    public int score;
    public float progress;
    public int combo;
    public int comboScore;
    public int countHighCombo;
    public int killedWithoutMiss;
    public int killed;
    public bool isGameOver;
    public bool isPaused;
    public Transform bonusPrefab;
    public Transform bonusPrefab2;

    public virtual void Awake()
    {
        ins = this;
    }
    public virtual void Start()
    {
        Instantiate(environments[Random.Range(0, environments.Length)]);
        killed = PlayerPrefs.GetInt("killed");
        Physics.IgnoreLayerCollision(10, 11);

        NotificationCenter.DefaultCenter().AddObserver(this, "EnemyKilled");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameOver");
        NotificationCenter.DefaultCenter().AddObserver(this, "Pause");
        NotificationCenter.DefaultCenter().AddObserver(this, "Resume");
        NotificationCenter.DefaultCenter().AddObserver(this, "LoadMainMenu");
        NotificationCenter.DefaultCenter().AddObserver(this, "ProjectileMissed");
        if (Settings.ins.isUpgraded)
        {
            Instantiate(bonusPrefab, new Vector3(0, 10, 0), Quaternion.identity);
            Instantiate(bonusPrefab2, new Vector3(0, -7, 0), Quaternion.identity);
        }
    }
    public virtual void Update()
    {
    }
    public virtual void ProjectileMissed()
    {
        killedWithoutMiss = 0;
    }
    public virtual void LoadMainMenu()
    {
        SaveScore();
        NotificationCenter.DefaultCenter().PostNotification(this, "StartFadeOut", "main_menu");
    }
    public virtual void EnemyKilled(Notification noti)
    {
		// Once isGameOver is set, kills no longer change the score, combo or counters.
		if (isGameOver == false)
        {
            var enemy = (FunctionsOfEnemy)noti.sender;
            score = (int)(score + enemy.maxLife);
            NotificationCenter.DefaultCenter().PostNotification(this, "UpdateScore", score);
            StartCoroutine(AddToCombo((int)enemy.maxLife));
            killedWithoutMiss++;
            if (killedWithoutMiss == 30)
                killedWithoutMiss = 0; // Seta pra 0 pra recomeçar de novo (não necessita acontecer rápido, usar uma flag isReached30 caso necessário).
            killed++;
        }
    }

    public virtual IEnumerator AddToCombo(int comboValue)
    {
        // Each kill raises combo and keeps its value. After one scaled second, only the coroutine
        // whose value is still current pays out, so a chain of kills under a second apart settles
        // once. The wait stalls while Pause holds Time.timeScale at 0.
        int lastComboState = ++combo;
        comboScore += comboValue;
        yield return new WaitForSeconds(1);
        if (lastComboState == combo && isGameOver == false)
        {
            if (combo > 1)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "SendAlert", combo + " " + Localization.Get("al_label_combo"));
                // Integer division: three kills worth 10 each give 30 * 3 / 2 = 45, and kills
                // worth 10 and 5 give 15 * 2 / 2 = 15. A lone kill (combo 1) earns no bonus.
                score += comboScore * combo / 2;
                NotificationCenter.DefaultCenter().PostNotification(this, "UpdateScore", score);
                if (combo >= 10)
                    countHighCombo++;
            }
            combo = 0;
            comboScore = 0;
        }
    }
    public virtual void GameOver()
    {
        if (SaveScore())
            NotificationCenter.DefaultCenter().PostNotification(this, "SendAlert", Localization.Get("al_label_new_highscore"));
        else
            NotificationCenter.DefaultCenter().PostNotification(this, "SendAlert", Localization.Get("al_label_game_over"));
        PlayerPrefs.SetInt("roundsBeforeFeedbackWindow", PlayerPrefs.GetInt("roundsBeforeFeedbackWindow") - 1); // se no inspector do guicontrol estiver ===0, mostra a window de feedback.
        // This is set after SaveScore, so a combo bonus still pending is never added to the saved
        // score.
        isGameOver = true;
    }
    public virtual bool SaveScore()
    {
        PlayerPrefs.SetInt("killed", killed);
        // A missing key reads as 0 and the test is strict, so a score of 0, or one equal to the
        // best, is not a new high score; the kill count is saved either way.
        if (score > PlayerPrefs.GetInt("highScore"))
        {
            PlayerPrefs.SetInt("highScore", score);
            return true;
        }
        else
            return false;
    }
    public virtual void Pause()
    {
        isPaused = true;
        // ControlShoot must sit on this same GameObject. With Time.timeScale at 0, scaled timers
        // and physics also stop until Resume sets it back to 1.
        GetComponent<ControlShoot>().enabled = false;
        Time.timeScale = 0;
    }
    public virtual void Resume()
    {
        isPaused = false;
        GetComponent<ControlShoot>().enabled = true;
        Time.timeScale = 1;
    }
}
