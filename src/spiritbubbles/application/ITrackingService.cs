/*
 * Game-side tracking: rounds, boosts, currency, city transactions, performance, payment funnel and
 * FunnelStep progress, plus OnApplicationIsReady taking an IParameterProvider, and Reset.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.city;
using Alsanor.Tracking.Parameters;

namespace alsanor.spiritbubbles.application
{
    public interface ITrackingService
    {
        void OnApplicationIsReady(IParameterProvider provider);
        void Reset();

        /// <summary>
        /// dict defaults to null, so an event can be tracked with no extra fields.
        /// </summary>
        void TrackEvent(string eventType, Dictionary<string, object> dict = null);

        void TrackStartOfRound(
            TierPath tierPath,
            string levelName,
            Dictionary<string, object> data = null
        );

        /// <summary>
        /// Takes the same tier path and level name as TrackStartOfRound, plus a score and a
        /// RoundOutcome.
        /// </summary>
        void TrackEndOfRound(
            TierPath tierPath,
            string levelName,
            int score,
            Alsanor.Tracking.RoundTracker.RoundOutcome outcome,
            Dictionary<string, object> data = null
        );

        void TrackUseBoost(Dictionary<string, object> dict);
        void TrackHardCurrencySpent(SpendHardCurrencyTrackingData data);
        void TrackCityTransaction(Dictionary<string, object> data);
        void TrackPerformance(PerformanceTrackerResult result);
        void TrackPaymentFunnel(BuyHardCurrencyFlowTrackingData trackingData, string step, string transactionId, string message);

        void TrackFunnel(FunnelStep step);
        /// <summary>
        /// Returns nothing, so parameters go into the passed dictionary.
        /// </summary>
        void AddAllParametersToExternalTrackingCall(Dictionary<string, object> data);
    }
}
