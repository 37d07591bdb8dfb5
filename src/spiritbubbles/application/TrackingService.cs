using System;
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Services;
using Alsanor.Tracking;
using Alsanor.Tracking.Constants;
using Alsanor.Tracking.Parameters;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Sends the game's tracking calls through the tracking client. Every call carries the SBS user
	/// id and, once the application is ready, the parameters of the application's provider.
	/// </summary>
	public class TrackingService : MonoBehaviour, ITrackingService
	{
		[NonSerialized]
		private IParameterProvider _parameterProvider;

		void Awake()
		{
			Tracking.environment = ToTrackingEnvironment(SbsEnvironment.CurrentEnvironment);
		}

		private static Alsanor.Tracking.Parameters.Environment ToTrackingEnvironment(SbsEnvironment.Environment environment)
		{
			switch (environment)
			{
				case SbsEnvironment.Environment.CI: return Alsanor.Tracking.Parameters.Environment.CI;
				case SbsEnvironment.Environment.STAGING: return Alsanor.Tracking.Parameters.Environment.Staging;
				default: return Alsanor.Tracking.Parameters.Environment.Release;
			}
		}

		/// <summary>
		/// Starts the session.
		/// </summary>
		public void OnApplicationIsReady(IParameterProvider provider)
		{
			_parameterProvider = provider;
			Send(CallId.SESSION_START, null);
		}

		/// <summary>
		/// Ends the session before the application restarts; the restarted application starts the next.
		/// </summary>
		public void Reset()
		{
			if (_parameterProvider != null)
			{
				Send(CallId.SESSION_END, null);
			}
			_parameterProvider = null;
		}

		public void TrackEvent(string eventType, Dictionary<string, object> dict = null)
		{
			var data = Copy(dict);
			data["ev"] = eventType;
			Send(CallId.EVENT, data);
		}

		public void TrackStartOfRound(TierPath tierPath, string levelName, Dictionary<string, object> data = null)
		{
			Tracking.roundTracker.StartRound(tierPath.ToFormattedId());

			var parameters = Copy(data);
			tierPath.AddParametersToTrackingCall(parameters);
			parameters["lvl_name"] = levelName;
			Tracking.roundTracker.AddParameters(parameters);
			Send(CallId.ROUND_START, parameters);
		}

		public void TrackEndOfRound(TierPath tierPath, string levelName, int score, RoundTracker.RoundOutcome outcome, Dictionary<string, object> data = null)
		{
			Tracking.roundTracker.EndRound(outcome);

			var parameters = Copy(data);
			tierPath.AddParametersToTrackingCall(parameters);
			parameters["lvl_name"] = levelName;
			parameters["score"] = score;
			parameters["outcome"] = outcome.ToString();
			Tracking.roundTracker.AddParameters(parameters);
			Send(CallId.ROUND_END, parameters);
		}

		public void TrackUseBoost(Dictionary<string, object> dict)
		{
			TrackEvent("use_boost", dict);
		}

		public void TrackHardCurrencySpent(SpendHardCurrencyTrackingData data)
		{
			var parameters = new Dictionary<string, object>();
			parameters["type"] = data.type;
			parameters["qty"] = data.quantity;
			parameters["item"] = data.itemName;
			parameters["hc_spent"] = data.coinsSpent;
			parameters["loc"] = data.location;
			Send(CallId.HARD_CURRENCY_TRANSACTION, parameters);
		}

		public void TrackCityTransaction(Dictionary<string, object> data)
		{
			TrackEvent("city_transaction", data);
		}

		/// <summary>
		/// Results shorter than their tracker's minimum duration are dropped.
		/// </summary>
		public void TrackPerformance(PerformanceTrackerResult result)
		{
			if (!result.isWorthReporting) return;

			var parameters = new Dictionary<string, object>();
			parameters["op"] = result.operation;
			parameters["param"] = result.parameter;
			parameters["dur"] = Math.Round(result.duration, 3);
			parameters["frames"] = result.frames;
			TrackEvent("performance", parameters);
		}

		/// <summary>
		/// trackingData is null when the step belongs to no purchase flow the game started (for
		/// example a purchase the store delivers again).
		/// </summary>
		public void TrackPaymentFunnel(BuyHardCurrencyFlowTrackingData trackingData, string step, string transactionId, string message)
		{
			var parameters = new Dictionary<string, object>();
			parameters["funnel"] = "payment";
			parameters["step"] = step;
			if (trackingData != null)
			{
				parameters["flow"] = trackingData.flow;
				parameters["hc_required"] = trackingData.coinsRequired;
				parameters["loc"] = trackingData.location;
			}
			parameters["tx"] = transactionId;
			parameters["msg"] = message;
			Send(CallId.FUNNEL_STEP, parameters);
		}

		public void TrackFunnel(FunnelStep step)
		{
			var parameters = new Dictionary<string, object>();
			parameters["funnel"] = "ftue";
			parameters["step"] = (int)step;
			parameters["step_name"] = step.ToString();
			Send(CallId.FUNNEL_STEP, parameters);
		}

		/// <summary>
		/// Adds what every tracking call carries to a call that goes to another server (the
		/// receipt validation).
		/// </summary>
		public void AddAllParametersToExternalTrackingCall(Dictionary<string, object> data)
		{
			data["uid"] = SBS.Authentication.GetUserContext().user_id;
			data["env"] = Tracking.environment.ToString();
			if (_parameterProvider != null)
			{
				_parameterProvider.AddParametersTo(data);
			}
		}

		/// <summary>
		/// Adds the amount of each resource type in the collection (negative when spent) as nr1
		/// (common), nr2 (rare) and nr3 (epic), beside the r1..r3 totals of the parameter provider.
		/// </summary>
		public static void AddNetResourcesToParameters(ResourceCollection netResources, Dictionary<string, object> parameters)
		{
			if (netResources == null) return;

			parameters["nr1"] = netResources.GetAmountOfType(Resource.Type.Common);
			parameters["nr2"] = netResources.GetAmountOfType(Resource.Type.Rare);
			parameters["nr3"] = netResources.GetAmountOfType(Resource.Type.Epic);
		}

		/// <summary>
		/// The call's own parameters win over the common ones of the same name.
		/// </summary>
		private void Send(string callId, Dictionary<string, object> parameters)
		{
			var call = new Dictionary<string, object>();
			AddAllParametersToExternalTrackingCall(call);
			if (parameters != null)
			{
				foreach (var parameter in parameters)
				{
					call[parameter.Key] = parameter.Value;
				}
			}
			Tracking.Send(callId, call);
		}

		private static Dictionary<string, object> Copy(Dictionary<string, object> data)
		{
			return data == null ? new Dictionary<string, object>() : new Dictionary<string, object>(data);
		}
	}
}
