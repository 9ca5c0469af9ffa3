/*
 * Plays sound effects by integer code. Codes below 10 index audioSources directly and play that
 * source's own clip. Codes of 10 and up share the last AudioSource as a cue channel, playing
 * acList[code - 10] after stopping any cue already playing, so only one such sound runs at a time.
 * Each scene group reuses the same numbers, so what a code plays depends on the acList assigned
 * there, and sceneName selects per-scene volume overrides. A nonzero soundKbn turns playSE and
 * stopSE into no-ops.
 */
using UnityEngine;

public class SoundMgr : MonoBehaviour
{
	//初期
	public static int INIT_CLICK = 0;
	/// <summary>
	/// For example, INIT_CLOCK (10) plays acList[0] on the cue source at volume 0.3 when sceneName
	/// is "INIT".
	/// </summary>
	public static int INIT_CLOCK = 10;
	public static int INIT_HURIKO = 11;
	//錯問い画面
	public static int PRE_CLICK = 0;
	public static int PRE_HYUN = 10;
	public static int PRE_SORE = 11;
	//ゲーム画面
	public static int GAME_CLICK = 0;
	public static int GAME_FIND = 1;
	public static int GAME_CHANGE = 2;
	public static int GAME_HINT = 3;
	public static int GAME_CORRECT = 4;
	public static int GAME_INCORRECT = 5;
	public static int GAME_COM_DOOR = 10;
	public static int GAME_COM_EKITAI = 11;
	public static int GAME_COM_KEY = 12;
	public static int GAME_COM_MEKURU = 13;
	public static int GAME_A_BAKETU = 14;
	public static int GAME_A_GLASS = 15;
	public static int GAME_A_KEY = 16;
	public static int GAME_A_PAGE = 17;
	public static int GAME_B_BAR = 18;
	public static int GAME_C_CLOCK = 19;
	public static int GAME_C_INPUT = 20;
	public static int GAME_C_UNCORRECT = 21;
	public static int GAME_D_HARI = 22;
	public static int GAME_D_JINARI = 23;
	public static int GAME_D_KEY = 24;
	public static int GAME_D_SUITEKI = 25;
	public static int GAME_E_INPUT = 26;
	public static int GAME_E_KAGITABA = 27;
	public static int GAME_E_KIDOU = 28;
	public static int GAME_E_PLATE = 29;
	public static int GAME_G_CHAIR = 30;
	public static int GAME_H_SOSOGU = 31;
	public static int GAME_H_TANSU = 32;
	public static int GAME_H_TSUTSU = 33;
	public static int GAME_I_CHAIR = 34;
	public static int GAME_I_INPUT = 35;
	public static int GAME_J_ZENMAI = 36;
	public static int GAME_Ma_KUSARI = 37;
	public static int GAME_Ma_ORI = 38;
	public static int GAME_Ma_WOOD = 39;
	public static int GAME_COM_EVENT = 40;
	//エンディング1
	public static int END1_CLICK = 0;
	public static int END1_KANSEI = 10;
	public static int END1_DOOR = 11;
	//エンディング2
	public static int END2_CLICK = 0;
	public static int END2_POKA = 10;
	public static int END2_HURUE = 11;
	public static int END2_HEART = 12;
	//エンディング3
	public static int END3_CLICK = 0;
	public static int END3_TAIKO1 = 10;
	public static int END3_TAIKO2 = 11;
	public static int END3_TANKOBU = 12;
	/// <summary>
	/// At 1, this code is below 10, so it plays audioSources[1]'s own clip instead of a cue from
	/// acList.
	/// </summary>
	public static int END3_BGM = 1;

	public float SE_VOLUME_BASE = 1.0f;

	public string sceneName = "";

	public AudioSource[] audioSources;

	public AudioClip[] acList;

	public int soundKbn = 0;

	void Awake()
    {
		// The preference is read only here, and any stored value other than 0 mutes playback from
		// then on.
		soundKbn = PlayerPrefs.GetInt("SOUND", 0);

		// Component order sets the indices: codes below 10 select entries directly, and the last
		// entry is also the cue channel.
		audioSources = this.GetComponents<AudioSource>();
	}

	void Start()
	{

	}

	void Update()
	{

	}

	public void playSE(int index)
    {
		if (soundKbn != 0) return;

		if (index >= 10)
		{
			int realIndex = index - 10;
			AudioSource cueSource = audioSources[audioSources.Length - 1];
			// Volume is reset to the base on every cue before the overrides, so a lowered volume
			// never carries over to the next sound.
			cueSource.volume = SE_VOLUME_BASE;
			if (this.sceneName == "INIT")
			{
				if (index == INIT_CLOCK)
				{
					cueSource.volume = 0.3f;
				}
				else if (index == INIT_HURIKO)
				{
					cueSource.volume = 0.1f;
				}
			}
			else if (this.sceneName == "GAME")
			{
				// For example, GAME_D_SUITEKI (25) maps to acList[15] and plays at volume 0.3.
				if (index == GAME_D_SUITEKI)
				{
					cueSource.volume = 0.3f;
				}
				else if (index == GAME_E_INPUT)
				{
					cueSource.volume = 0.5f;
				}
				else if (index == GAME_I_INPUT)
				{
					cueSource.volume = 0.3f;
				}
			}

			// Stopping first cuts off whatever cue is running, so a new cue replaces the old one
			// rather than overlapping it.
			if (cueSource.isPlaying)
			{
				cueSource.Stop();
			}

			cueSource.PlayOneShot(acList[realIndex]);
		}
		else
		{
			AudioSource audioSrc = audioSources[index];
			audioSrc.PlayOneShot(audioSrc.clip);
		}
	}
	public void stopSE(int index)
	{
		if (soundKbn != 0) return;

		// Any code of 10 or more stops the current cue, whichever clip it is.
		if (index >= 10)
		{
			AudioSource cueSource = audioSources[audioSources.Length - 1];
			if (cueSource.isPlaying)
			{
				cueSource.Stop();
			}
		}
		else
		{
			AudioSource audioSrc = audioSources[index];

			if (audioSrc.isPlaying)
			{
				audioSrc.Stop();
			}
		}
	}
}
