// Stand-in for the MasterAudio sound manager: plays nothing, logs the sound's name.
namespace DarkTonic.MasterAudio
{
	public static class MasterAudio
	{
		public static void PlaySoundAndForget(string sType) => PlaySoundAndForget(sType, 1f);
		public static void PlaySoundAndForget(string sType, float volumePercentage) => UnityEngine.Debug.Log("Sound " + sType);
	}
}
