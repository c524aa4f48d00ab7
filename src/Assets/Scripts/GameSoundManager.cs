/*
 * Plays sounds on three AudioSources that survive scene loads: one for one-shot effects, one for
 * an effect that may loop and can be stopped, and one for letter and word voices. Each play reads
 * the effect volume from GameDataManager at that moment. refreshVolume updates the effect and loop
 * sources but not the voice source. setWordList must run before playSoundWord, whose index follows
 * the order of the stage's WordInfo array.
 */
using UnityEngine;

public class GameSoundManager : MonoBehaviour
{
	private const string className = "GameSoundManager";

	/// <summary>
	/// Indexes into effectList, used with playEffect.
	/// </summary>
	public static int tapTray = 11;
	public static int gameItemBuySe = 12;
	public static int invalid = 16;

	public const string wordPath = "sound/word/";

	public AudioClip[] effectList;
	public AudioClip[] alphabetList;
	private AudioClip[] wordList;

	public AudioSource effectSource;
	public AudioSource loopSource;
	public AudioSource voiceSource;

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

	// the voice of each word of the stage
	public void setWordList(WordInfo[] list)
	{
		wordList = new AudioClip[list.Length];
		for( int i = 0; i < list.Length; i++ )
		{
			// Loads one clip per word, from wordPath followed by the word exactly as written.
			wordList[i] = (AudioClip)Resources.Load(wordPath+list[i].Word);
		}
	}

	public void playSoundAlphabet(int id)
	{
		playVoice(alphabetList[id]);
	}

	public void playSoundWord(int index)
	{
		playVoice(wordList[index]);
	}

	// on its own source: the card-flip sound that follows a letter does not cut it
	private void playVoice(AudioClip clip)
	{
		Util.print(className, "playVoice:"+clip.name);
		voiceSource.clip = clip;
		voiceSource.volume = GameDataManager.getEffectSoundValue();
		voiceSource.Play();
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
