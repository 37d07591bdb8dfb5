namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// What a Spine character plays for one mood: an intro played once, a loop played after it
	/// for as long as the set lasts, and an outro played once on leaving it. Any of them may be
	/// null; a set with no loop holds its intro's end.
	/// </summary>
	public class SpineCharacterAnimationSet
	{
		public readonly string introAnimation;
		public readonly string loopAnimation;
		public readonly string outroAnimation;

		public SpineCharacterAnimationSet(string introAnimation, string loopAnimation = null, string outroAnimation = null)
		{
			this.introAnimation = introAnimation;
			this.loopAnimation = loopAnimation;
			this.outroAnimation = outroAnimation;
		}
	}
}
