using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles
{
	/// <summary>
	/// The sound output shared by all contexts; music and sound effects can each be switched off,
	/// and the choice is kept on the device.
	/// </summary>
	public interface IAudioEngine
	{
		bool IsMusicOn();
		bool IsSfxOn();
		void ToggleMusicVolume(bool isOn, float fadeDuration);
		void ToggleSfxVolume(bool isOn, float fadeDuration);
		void Play(PlaySoundCommand.Data data);
	}
}
