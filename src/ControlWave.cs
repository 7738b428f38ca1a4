/*
 * Drives wave progression. Start launches NextWave, which does several steps in order: it posts a
 * random end-of-wave alert (except before the first wave), removes any shield and resets its
 * counter, then waits 2.5 seconds. Next it advances the wave index and announces the wave number.
 * It then scales three hazard limits linearly with the index from their start values, and finally
 * asks GenerateEnemies to rebuild its enemy groups from the new limits.
 */
using System;
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ControlWave : MonoBehaviour
{
	[NonSerialized]
	public static ControlWave ins;

	public float startTotalHazardToGenerate;

	public float totalHazardToGenerate;

	public float totalHazardToGenerateGrowthRate = 0.1f;

	public float startMaxHazardOnStage;

	public float maxHazardOnStage;

	public float maxHazardOnStageGrowthRate = 0.1f;

	public float startMaxGroupHazard;

	public float maxGroupHazard;

	public float maxGroupHazardGrowthRate = 0.1f;

	/// <summary>
	/// -1 means no wave has started yet. The first NextWave makes it 0 and shows the number 1.
	/// </summary>
	public int waveIndex = -1;

	public Array endWaveTexts = new Array();

	public virtual void Awake()
	{
		ins = this;
		endWaveTexts = new Array(Localization.Get("al_label_endwave_1"), Localization.Get("al_label_endwave_2"), Localization.Get("al_label_endwave_3"), Localization.Get("al_label_endwave_4"), Localization.Get("al_label_endwave_5"), Localization.Get("al_label_endwave_6"), Localization.Get("al_label_endwave_7"), Localization.Get("al_label_endwave_8"), Localization.Get("al_label_endwave_9"), Localization.Get("al_label_endwave_10"), Localization.Get("al_label_endwave_11"));
	}

	public virtual void Start()
	{
		StartCoroutine(NextWave());
	}

	public virtual IEnumerator NextWave()
	{
		if (waveIndex >= 0)
		{
			// Random.Range with ints excludes the upper bound, so any of the eleven texts can be
			// picked.
			NotificationCenter.DefaultCenter().PostNotification(this, "SendAlert", endWaveTexts[UnityEngine.Random.Range(0, endWaveTexts.length)]);
		}
		GameObject shield = GameObject.Find("shield(Clone)");
		if (shield)
		{
			Destroy(shield);
		}
		ControlPowerups.ins.isShieldActive = 0;
		yield return new WaitForSeconds(2.5f);
		waveIndex++;
		NotificationCenter.DefaultCenter().PostNotification(this, "SendWaveAlert", string.Format(Localization.Get("al_label_wave"), waveIndex + 1));
		if (waveIndex > 0)
		{
			MasterAudio.PlaySoundAndForget("new_wave", 1f);
		}
		// Growth is linear in the index: a start of 100 with a rate of 0.1 gives 130 at index 3.
		totalHazardToGenerate = startTotalHazardToGenerate + startTotalHazardToGenerate * waveIndex * totalHazardToGenerateGrowthRate;
		maxHazardOnStage = startMaxHazardOnStage + startMaxHazardOnStage * waveIndex * maxHazardOnStageGrowthRate;
		maxGroupHazard = startMaxGroupHazard + startMaxGroupHazard * waveIndex * maxGroupHazardGrowthRate;
		GenerateEnemies.ins.RefreshEnemyGroupsToGenerate();
	}
}
