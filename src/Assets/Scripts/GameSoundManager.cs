using UnityEngine;

public class GameSoundManager : MonoBehaviour
{
	private const string className = "GameSoundManager";

	public static int tapTray = 11;
	public static int gameItemBuySe = 12;
	public static int invalid = 16;

	public AudioClip[] effectList;

	public AudioSource effectSource;
	public AudioSource loopSource;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void playEffect(int id)
	{
		Util.print(className, "playEffect:"+id);
		effectSource.clip = effectList[id];
		effectSource.volume = GameDataManager.getEffectSoundValue();
		effectSource.Play();
	}

	public void playEffectForPlay(int id, bool loop)
	{
		loopSource.clip = effectList[id];
		loopSource.loop = loop;
		loopSource.volume = GameDataManager.getEffectSoundValue();
		loopSource.Play();
	}

	public void playEffectForStop()
	{
		loopSource.Stop();
	}

	public float getAudioClipLength(int id)
	{
		return effectList[id].length;
	}

	public void refreshVolume()
	{
		effectSource.volume = GameDataManager.getEffectSoundValue();
		loopSource.volume = GameDataManager.getEffectSoundValue();
	}
}
