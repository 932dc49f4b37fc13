using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects. It lasts across scenes.
/// </summary>
public class SoundManager : MonoBehaviour 
{
	public static SoundManager Instance;

	public enum BgmIndex { title, game, result }
	// SE clip 5 is the gauge-full sound, which GageScript plays by number.
	public enum SeIndex { DecideButton, GameStart, Caution, AttackComming }

	public AudioClip[] Bgm;
	public AudioClip[] Se;
	AudioSource _audio;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		_audio = GetComponent<AudioSource>();
	}

	public void PlayBGM(int index)
	{
		_audio.clip = Bgm[index];
		_audio.loop = true;
		_audio.Play();
	}

	public void PlaySE(int index)
	{
		_audio.PlayOneShot(Se[index]);
	}
}
