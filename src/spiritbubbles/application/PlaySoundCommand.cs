using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Plays a sound effect or switches the music through the audio engine.
	/// </summary>
	public class PlaySoundCommand : BaseCommand
	{
		/// <summary>
		/// What to play and how; the Configure methods fill it and return it.
		/// </summary>
		public class Data
		{
			public string soundName;
			public bool isMusic;
			public int variation;
			public float volume = 1f;
			public float pitch = 1f;

			public Data ConfigureAsMusic(string soundName, float volume, float pitch = 1f)
			{
				return Configure(soundName, true, 0, volume, pitch);
			}

			public Data ConfigureAsSFX(string soundName, float volume = 1f, float pitch = 1f)
			{
				return Configure(soundName, false, 0, volume, pitch);
			}

			/// <summary>
			/// Variation picks one of the sound's numbered variants, counted from 0.
			/// </summary>
			public Data ConfigureAsSFXVariation(string soundName, int variation, float volume = 1f, float pitch = 1f)
			{
				return Configure(soundName, false, variation, volume, pitch);
			}

			Data Configure(string soundName, bool isMusic, int variation, float volume, float pitch)
			{
				this.soundName = soundName;
				this.isMusic = isMusic;
				this.variation = variation;
				this.volume = volume;
				this.pitch = pitch;
				return this;
			}
		}

		[Inject] public IAudioEngine _audioEngine { private get; set; }

		/// <summary>
		/// A sound effect at full volume. A one-shot plays over whatever else is sounding, which
		/// every sound does here, so the flag changes nothing.
		/// </summary>
		public void Execute(string soundName, bool oneShot = false)
		{
			Execute(new Data().ConfigureAsSFX(soundName));
		}

		public void Execute(Data data)
		{
			_audioEngine.Play(data);
		}
	}
}
