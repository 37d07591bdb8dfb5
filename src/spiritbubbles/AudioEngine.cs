using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles
{
	/// <summary>
	/// Plays the game's music and sound effects. Nothing is audible here: the engine keeps what
	/// would be playing (the current music and the last sound effect) and logs each change. Switching
	/// music or sound effects off only silences them, as turning the volume down would.
	/// </summary>
	public class AudioEngine : MonoBehaviour, IAudioEngine
	{
		const string PLAYER_PREFS_MUSIC_ON = "AUDIO_MUSIC_ON";
		const string PLAYER_PREFS_SFX_ON = "AUDIO_SFX_ON";

		public static AudioEngine Instance { get; private set; }

		/// <summary>
		/// The music track that is playing, null before any.
		/// </summary>
		public string CurrentMusic { get; private set; }

		/// <summary>
		/// The sound effect played last, null before any.
		/// </summary>
		public string LastSfx { get; private set; }

		void Awake()
		{
			Instance = this;
		}

		void OnDestroy()
		{
			if (Instance == this)
			{
				Instance = null;
			}
		}

		public bool IsMusicOn()
		{
			return PlayerPrefs.GetInt(PLAYER_PREFS_MUSIC_ON, 1) == 1;
		}

		public bool IsSfxOn()
		{
			return PlayerPrefs.GetInt(PLAYER_PREFS_SFX_ON, 1) == 1;
		}

		public void ToggleMusicVolume(bool isOn, float fadeDuration)
		{
			Toggle(PLAYER_PREFS_MUSIC_ON, "music", IsMusicOn(), isOn);
		}

		public void ToggleSfxVolume(bool isOn, float fadeDuration)
		{
			Toggle(PLAYER_PREFS_SFX_ON, "sound effects", IsSfxOn(), isOn);
		}

		public void Play(PlaySoundCommand.Data data)
		{
			if (data.isMusic)
			{
				PlayMusic(data.soundName, data.volume, data.pitch);
			}
			else
			{
				PlaySFX(data.soundName, false, data.variation, data.volume, data.pitch);
			}
		}

		/// <summary>
		/// A track that is already playing keeps playing.
		/// </summary>
		public void PlayMusic(string soundName, float volume = 1f, float pitch = 1f)
		{
			if (soundName == CurrentMusic)
			{
				return;
			}
			CurrentMusic = soundName;
			Debug.Log("Audio: music " + soundName + (IsMusicOn() ? "" : " (music off)"));
		}

		public void PlaySFX(string soundName, bool loop = false, int variation = 0, float volume = 1f, float pitch = 1f)
		{
			if (soundName == LastSfx)
			{
				return;
			}
			LastSfx = soundName;
			Debug.Log("Audio: sound " + soundName + (IsSfxOn() ? "" : " (sound effects off)"));
		}

		void Toggle(string key, string what, bool wasOn, bool isOn)
		{
			if (wasOn == isOn)
			{
				return;
			}
			PlayerPrefs.SetInt(key, isOn ? 1 : 0);
			Debug.Log("Audio: " + what + (isOn ? " on" : " off"));
		}
	}
}
