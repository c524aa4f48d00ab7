/*
 * Plays one looping background track, chosen by its index in bgmList, on an AudioSource that
 * survives scene loads. A request for the track that is already playing leaves it running instead
 * of restarting it.
 */
using UnityEngine;

public class BgmController : MonoBehaviour
{
	private const string className = "BgmController";

	public AudioClip[] bgmList;

	private AudioSource bgmSource;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		bgmSource = GetComponent<AudioSource>();
	}

	public void setBgm(int id)
	{
		if( bgmSource.isPlaying && bgmSource.clip == bgmList[id] )
		{
			return;
		}
		Util.print(className, "setBgm:"+id);
		bgmSource.clip = bgmList[id];
		bgmSource.loop = true;
		bgmSource.volume = GameDataManager.getBgSoundValue();
		bgmSource.Play();
	}

	public void refreshBgmVolume()
	{
		bgmSource.volume = GameDataManager.getBgSoundValue();
	}
}
