/*
 * Reports the start of a round to the tracking service, using the level name and tier path from
 * the level model, and skips levels whose tier path is not valid.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;

public class TrackStartRoundCommand : BaseCommand
{
	#region Dependencies

	[Inject] public LevelModel _levelModel { private get; set; }

	[Inject] public ITrackingService _trackingService { private get; set; }

	#endregion

	public void Execute()
	{
		var levelName = _levelModel.gameplayParameters.levelName;
		var tierPath = _levelModel.gameplayParameters.tierPath;

		if (!tierPath.IsValid())
		{
			return;
		}

		_trackingService.TrackStartOfRound(tierPath, levelName);
	}
}
