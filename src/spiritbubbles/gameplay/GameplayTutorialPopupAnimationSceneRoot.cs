using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Root of a scene holding one tutorial animation. The popup that loads it takes the animator
	/// over into its own frame and then destroys this root.
	/// </summary>
	public class GameplayTutorialPopupAnimationSceneRoot : SceneRoot
	{
		public TutorialSceneAnimator sceneAnimator;
	}
}
