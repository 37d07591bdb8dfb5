/*
 * Reports a boost use together with a snapshot of the running round, read from the live level,
 * cannon, objective, companion, scroll and inventory state. The fixed keys match those sent at
 * round end, but here they come from current model state rather than from a results object.
 * Nothing is sent when the tier path is not valid.
 */
using System.Collections.Generic;
using Alsanor.Tracking;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;

public class TrackUseBoostCommand : BaseCommand
{
	#region Dependencies

	[Inject] public LevelModel _levelModel { private get; set; }

	[Inject] public CannonModel _cannonModel { private get; set; }

	[Inject] public ObjectivesModel _objectivesModel { private get; set; }

	[Inject] public CompanionModel _companionModel { private get; set; }

	[Inject] public UserDataModel _userDataModel { private get; set; }

	[Inject] public ILevelScrollEngine _levelScrollEngine { private get; set; }
	
	[Inject] public ITrackingService _trackingService { private get; set; }

	#endregion

	public void Execute(BoostType boostType)
	{
		var parameters = new Dictionary<string, object>();

		var tierPath = _levelModel.gameplayParameters.tierPath;
		if (tierPath.IsValid())
		{
			// Tier path and round tracker entries are added first. The explicit keys below are
			// written through the indexer, so they replace any same-named entry these calls put
			// in.
			tierPath.AddParametersToTrackingCall(parameters);
			Tracking.roundTracker.AddParameters(parameters);

			parameters["mmove"] = _cannonModel.numberOfShotsFromLevelConfig;
			parameters["move"] = _cannonModel.shotsFired;
			parameters["mvsleft"] = _cannonModel.shotsLeft;
			parameters["mvs_xtra"] = _cannonModel.extraShotsBought;
			parameters["obj_t"] = (int)_objectivesModel.objectiveType;
			parameters["mobj"] = _objectivesModel.goal;
			parameters["obj"] = _objectivesModel.progress;
			parameters["comp_t"] = (int)_companionModel.powerUpType;
			parameters["s_y"] = _levelScrollEngine.GetLevelCompletionPercent();
			parameters["boost_type"] = (int)boostType;
			parameters["boosts_left"] = _userDataModel.GetInventory().GetBoostAmount(boostType);

			_trackingService.TrackUseBoost(parameters);
		}
	}
}
