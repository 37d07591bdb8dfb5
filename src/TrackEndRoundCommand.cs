/*
 * Reports the end of a round to the tracking service from a GameplayResultsParameters snapshot:
 * the level name, tier path and score, a win or loss outcome, and a dictionary of extra round
 * values. A round whose tier path is not valid is not reported at all.
 */
using System.Collections.Generic;
using Alsanor.Tracking;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

public class TrackEndRoundCommand : BaseCommand
{
	#region Dependencies

	[Inject] public ITrackingService _trackingService { private get; set; }

	#endregion

	public void Execute(GameplayResultsParameters gameplayResultsParameters)
	{
		var levelName = gameplayResultsParameters.startParameters.levelName;
		var tierPath = gameplayResultsParameters.startParameters.tierPath;

		if (!tierPath.IsValid())
		{
			return;
		}

		// Only objective completion decides the outcome; the score and the shots left play no
		// part.
		RoundTracker.RoundOutcome outcome = gameplayResultsParameters.isObjectiveComplete ? RoundTracker.RoundOutcome.win : RoundTracker.RoundOutcome.loss;
		int score = gameplayResultsParameters.score;
		var parameters = new Dictionary<string, object>();

		parameters["mmove"] = gameplayResultsParameters.cannonResults.shotsGiven;
		parameters["move"] = gameplayResultsParameters.cannonResults.shotsFired;
		parameters["mvsleft"] = gameplayResultsParameters.cannonResults.shotsLeft;
		parameters["mvs_xtra"] = gameplayResultsParameters.cannonResults.extraShotsBought;
		parameters["obj_t"] = (int)gameplayResultsParameters.objectiveResults.objectiveType;
		parameters["mobj"] = gameplayResultsParameters.objectiveResults.goal;
		parameters["obj"] = gameplayResultsParameters.objectiveResults.progress;
		parameters["comp_t"] = (int)gameplayResultsParameters.companionResults.powerUpType;
		parameters["s_y"] = gameplayResultsParameters.percentComplete;
		// The game statistics and the net gathered resources go into the same dictionary after the
		// fixed keys, so all of them travel in the one TrackEndOfRound call.
		gameplayResultsParameters.gameStatistics.AddToTrackingParameters(parameters);
		TrackingService.AddNetResourcesToParameters(gameplayResultsParameters.gatheredResources, parameters);

		_trackingService.TrackEndOfRound(tierPath, levelName, score, outcome, parameters);
	}
}
