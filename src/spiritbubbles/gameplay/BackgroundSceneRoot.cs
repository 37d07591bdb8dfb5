using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Root of a level's background scene, which holds its own camera; the ambience sets the
	/// level's background sound.
	/// </summary>
	public class BackgroundSceneRoot : SceneRoot
	{
		public enum AmbienceType
		{
			None,
			Water,
			Forest,
			City
		}

		public AmbienceType ambience;
	}
}
