/*
 * One button cycles through three audio states (all on, music muted, everything muted) and shows
 * one of three icons for each.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {
	public GameObject iconMusic;
	public GameObject iconSound;
	public GameObject iconMute;

	void Awake()
	{
	}

	public void BT_Click()
	{
		GameManager.instance.SoundClick();
		// Each click moves one step: all on mutes music (icon 1), music muted mutes effects too
		// (icon 0), and all muted restores both (icon 2).
		if (!SoundManager.instance.musicMute)
		{
			SoundManager.instance.MuteMusic();
			SetMute(1);
		}
		else if (!SoundManager.instance.sfxMute)
		{
			SoundManager.instance.MuteSFX();
			SetMute(0);
		}
		else
		{
			SoundManager.instance.UnMuteSFX();
			SoundManager.instance.UnMuteMusic();
			SetMute(2);
		}
	}

	public void ManualUpdate()
	{
		// Music on with effects muted matches no branch, so the icons stay as they were.
		if (SoundManager.instance.musicMute && SoundManager.instance.sfxMute)
		{
			SetMute(0);
		}
		if (SoundManager.instance.musicMute && !SoundManager.instance.sfxMute)
		{
			SetMute(1);
		}
		if (!SoundManager.instance.musicMute && !SoundManager.instance.sfxMute)
		{
			SetMute(2);
		}
	}

	/// <summary>
	/// type 2, 1 and 0 show the music, sound and mute icons in turn; any other value changes
	/// nothing.
	/// </summary>
	public void SetMute(int type)
	{
		if (type == 2)
		{
			iconMusic.SetActive(true);
			iconSound.SetActive(false);
			iconMute.SetActive(false);
		}
		else if (type == 1)
		{
			iconMusic.SetActive(false);
			iconSound.SetActive(true);
			iconMute.SetActive(false);
		}
		else if (type == 0)
		{
			iconMusic.SetActive(false);
			iconSound.SetActive(false);
			iconMute.SetActive(true);
		}
	}
}
