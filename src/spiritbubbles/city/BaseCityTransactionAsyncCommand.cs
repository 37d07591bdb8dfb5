/*
 * Base for city commands that run one city change as a coroutine and report its net effect.
 * ExecuteAsync resets WasSuccessful and starts Run. Run snapshots coins and city resources, then
 * runs the subclass transaction. Only while WasSuccessful stays true does it compute the deltas,
 * track them with _trackingData and save user data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
	public abstract class BaseCityTransactionAsyncCommand : BaseAsyncCommand
	{

		[Inject]
		public CommandFactory _commandFactory{ protected get; set; }

		[Inject]
		public ITrackingService _trackingService { private get; set; }

		[Inject]
		public CityModel _cityModel { protected get; set; }

		[Inject]
		public UserDataModel _userDataModel { protected get; set; }

		/// <summary>
		/// Subclasses set this to false during ExecuteTransactionAsync to skip the delta, tracking
		/// and save steps.
		/// </summary>
		public bool WasSuccessful { get; protected set; }
			
		public int netCoins;
		public ResourceCollection netResources;

		protected Dictionary<string, object> _trackingData = new Dictionary<string, object>();

		public Coroutine ExecuteAsync(NodePath nodePath) {

			WasSuccessful = true;

			return StartCoroutine(Run(nodePath));
		}

		private IEnumerator Run(NodePath nodePath) {

			string transactionName = GetTransactionNameForTracking();

			SBDebug.AddBreadcrumb("City " + transactionName + " " + nodePath.ToString());

			int coinsBefore = _userDataModel.GetInventory().GetCoins();
			ResourceCollection resourcesBefore = _cityModel.GetResources();

			// Runs before the transaction so subclasses can record state as it was, such as the
			// builders a node requires.
			AddTrackingParametersBeforeTransaction(nodePath);

			yield return StartCoroutine(ExecuteTransactionAsync(nodePath));

			if (WasSuccessful) {
				int coinsAfter = _userDataModel.GetInventory().GetCoins();
				ResourceCollection resourcesAfter = _cityModel.GetResources();
				
				// Deltas are after minus before; e.g. 100 coins before and 150 after give netCoins
				// 50.
				netCoins = coinsAfter - coinsBefore;
				netResources = new ResourceCollection(resourcesAfter);
				netResources.SubtractCollection(resourcesBefore);

				_trackingData["loc"] = nodePath.ToString();
				_trackingData["ta"] = transactionName;
				_trackingData["nc"] = netCoins;
				TrackingService.AddNetResourcesToParameters(netResources, _trackingData);

				_trackingService.TrackCityTransaction(_trackingData);

				_commandFactory.Get<SaveUserDataCommand>().Execute();
			}
		}

		protected virtual void AddTrackingParametersBeforeTransaction(NodePath nodePath) {}
		protected abstract IEnumerator ExecuteTransactionAsync(NodePath nodePath);
		protected abstract string GetTransactionNameForTracking();
	}
}
