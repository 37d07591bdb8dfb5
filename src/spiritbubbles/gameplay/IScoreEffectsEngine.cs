/*
 * Contract that displays an earned-score effect described by a value object.
 */
namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Unlike the other engine contracts here, this one does not extend IBaseEngine.
	/// </summary>
	public interface IScoreEffectsEngine
	{
		void ShowEarnedScore(ScoreEffectsEngine.EarnedScoreVO earnedScoreVO);
	}
}
