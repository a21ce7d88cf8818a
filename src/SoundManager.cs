/*
 * Plays looping music on one AudioSource and one-shot effects on another, keeping each channel's
 * on/off choice in PlayerPrefs as a boolean string. Start seeds missing keys, applies both saved
 * states, then starts the loading track; PlayInGameMusic later fades over to the in-game track.
 * Setting IsGameMusicOn or IsGameSFXOn saves at once and enables or disables the matching source,
 * and every play method does nothing while its source is unassigned.
 */
using System;
using System.Collections;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioClip loadingGameMusic;
	public AudioClip inGameMusic;

	public AudioClip tapSound;
	public AudioClip attackMarchSound;
	public AudioClip buildingPlacementSound;
	public AudioClip completeActionSound;
    public AudioClip notificationSound;
	public AudioClip rewardSound;
	public AudioClip taskCompletionSound;
	public AudioClip scoutingSound;
	public AudioClip skillPointSound;
	public AudioClip speedupSound;
	public AudioClip startBuildingSound;
	public AudioClip storeAccessSound;
	public AudioClip troopTrainingSound;
    public AudioClip gatherMarchSound;
    public AudioClip mailSound;
    public AudioClip ongoingAttackSound;

	public AudioSource audioSourceMusic;
	public AudioSource audioSourceSFX;

	private static SoundManager m_Instance;
	public static SoundManager Instance {
		get {
			if (m_Instance == null) {
				// With no instance yet, the _SoundManager prefab is loaded from Resources and
				// added under "_Game Manager"; its component is returned directly, and its Awake
				// sets m_Instance for later calls.
				var objSoundManager = NGUITools.AddChild (GameObject.Find ("_Game Manager"), Resources.Load("_SoundManager") as GameObject);
				return objSoundManager.GetComponent<SoundManager> ();
			}

			return m_Instance;
		}
	}

	public bool IsGameMusicOn {
		get {
			// Convert.ToBoolean ignores case, so the "true" seeded in Start and the "True" written
			// by the setter both read as true.
			return Convert.ToBoolean (PlayerPrefs.GetString ("isGameMusicOn"));
		}
		set {
			PlayerPrefs.SetString ("isGameMusicOn", Convert.ToString (value));
			PlayerPrefs.Save ();
			SetGameMusicState (value);
		}
	}

	public bool IsGameSFXOn {
		get {
			return Convert.ToBoolean (PlayerPrefs.GetString ("isGameSFXOn"));
		}
		set {
			PlayerPrefs.SetString ("isGameSFXOn", Convert.ToString (value));
			PlayerPrefs.Save ();
			SetGameSFXState (value);
		}
	}

	void Awake ()
	{
		m_Instance = this;
	}

	void Start ()
	{
		// Kept across scene loads so music and settings outlive the scene that created it.
		DontDestroyOnLoad (this.gameObject);

		if (!PlayerPrefs.HasKey ("isGameMusicOn")) {
			PlayerPrefs.SetString ("isGameMusicOn", "true");
		}

		if (!PlayerPrefs.HasKey ("isGameSFXOn")) {
			PlayerPrefs.SetString ("isGameSFXOn", "true");
		}

		PlayerPrefs.Save ();

		// Applied before PlayLoadingMusic so that, with music off, the source is already disabled
		// and its Play produces no sound.
		SetGameMusicState (IsGameMusicOn);
		SetGameSFXState (IsGameSFXOn);

		PlayLoadingMusic ();
	}

	void SetGameMusicState (bool enabled)
	{
		if (audioSourceMusic != null) {
			if (enabled) {
				audioSourceMusic.enabled = true;
				// Replays whichever clip was last assigned, loading or in-game.
				audioSourceMusic.Play ();
			} else {
				audioSourceMusic.Stop ();	
				audioSourceMusic.enabled = false;
			}
		}
	}

	void SetGameSFXState (bool enabled)
	{
		if (audioSourceSFX != null) {
			if (enabled) {
				// Effects are one-shots, so enabling only turns the source back on.
				audioSourceSFX.enabled = true;
			} else {
				audioSourceSFX.Stop ();	
				audioSourceSFX.enabled = false;
			}
		}
	}

    void PlayLoadingMusic ()
    {
		if (audioSourceMusic != null) {
			audioSourceMusic.clip = loadingGameMusic;
			audioSourceMusic.Play ();
		}
	}

	public void PlayInGameMusic ()
	{
		if (audioSourceMusic != null) {
			StartCoroutine (IPlayInGameMusic ());
		}	
	}

	/// <summary>
	/// Fades by 0.02 every 0.03 s: from volume 1 that is 50 steps, about 1.5 s each way. With music
	/// off the coroutine still runs and swaps the clip, so re-enabling music starts the in-game
	/// track.
	/// </summary>
	IEnumerator IPlayInGameMusic ()
	{		
		// Remembered so the fade-in climbs back to the level in use before the fade-out.
		var currentVol = audioSourceMusic.volume;

		while (audioSourceMusic.volume > 0) {
			audioSourceMusic.volume -= 0.02f;
			yield return new WaitForSeconds(0.03f);
		}

		audioSourceMusic.clip = inGameMusic;

		audioSourceMusic.Play ();

		while (audioSourceMusic.volume < currentVol) {
			audioSourceMusic.volume += 0.02f;
			yield return new WaitForSeconds(0.03f);
		}

		yield return null;
	}

	/// <summary>
	/// PlayOneShot layers the clip without replacing the source's own clip, so effects can overlap;
	/// the methods below follow the same pattern.
	/// </summary>
	public void PlayTapSound ()
	{
		if (audioSourceSFX != null) {
			audioSourceSFX.PlayOneShot (tapSound);
		}
	}
    public void PlayOngoingAttackSound ()
    {
        if (audioSourceSFX != null)
        {
            audioSourceSFX.PlayOneShot(ongoingAttackSound);
        }
    }

    public void PlayMailSound ()
    {
        if (audioSourceSFX != null)
        {
            audioSourceSFX.PlayOneShot(mailSound);
        }
    }

    public void PlayGatherMarchSound()
    {
        if (audioSourceSFX != null)
        {
            audioSourceSFX.PlayOneShot(gatherMarchSound);
        }
    }

	public void PlayAttackMarchSound ()
	{
		if (audioSourceSFX != null) {
			audioSourceSFX.PlayOneShot (attackMarchSound);
		}
	}

	public void PlayCompleteActionSound ()
	{
		if (audioSourceSFX != null) {
			audioSourceSFX.PlayOneShot (completeActionSound);
		}
	}

    public void PlayNotificationSound()
    {
        if (audioSourceSFX != null)
        {
            audioSourceSFX.PlayOneShot(notificationSound);
        }
    }

	public void PlayRewardSound ()
	{
		if (audioSourceSFX != null) {
			audioSourceSFX.PlayOneShot (rewardSound);
		}
	}

	public void PlayTaskCompletionSound ()
	{
		if (audioSourceSFX != null) {
			audioSourceSFX.PlayOneShot (taskCompletionSound);
		}
	}

	public void PlayScoutingSound ()
	{
		if (audioSourceSFX != null) {
			audioSourceSFX.PlayOneShot (scoutingSound);
		}
	}

	public void PlaySkillPointSound ()
	{
		if (audioSourceSFX != null) {
			audioSourceSFX.PlayOneShot (skillPointSound);
		}
	}

	public void PlaySpeedupSound ()
	{
		if (audioSourceSFX != null) {
			audioSourceSFX.PlayOneShot (speedupSound);
		}
	}

	public void PlayStartBuildingSound ()
	{
		if (audioSourceSFX != null) {
			audioSourceSFX.PlayOneShot (startBuildingSound);
		}
	}

	public void PlayStoreAccessSound ()
	{
		if (audioSourceSFX != null) {
			audioSourceSFX.PlayOneShot (storeAccessSound);
		}
	}

	public void PlayTroopsTrainingSound ()
	{
		if (audioSourceSFX != null) {
			audioSourceSFX.PlayOneShot (troopTrainingSound);
		}
	}
}
