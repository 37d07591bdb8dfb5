using System;
using System.Collections.Generic;
using Alsanor.Backend;
using Alsanor.LitJSON;

namespace Alsanor.Tracking
{
    /// <summary>
    /// The tracking client: stamps each call with its call id (see Constants.CallId), the
    /// environment, a running number and the time, and sends it to the tracking server.
    /// </summary>
    public static class Tracking
    {
        static RoundTracker _roundTracker;
        static int _sequence;

        public static Parameters.Environment environment = Parameters.Environment.NotSet;

        public static RoundTracker roundTracker
        {
            get { return _roundTracker ?? (_roundTracker = new RoundTracker()); }
        }

        public static void Send(string callId, Dictionary<string, object> parameters)
        {
            var call = new Dictionary<string, object>(parameters);
            call["call"] = callId;
            call["env"] = environment.ToString();
            call["seq"] = ++_sequence;
            call["ts"] = DateTime.UtcNow.ToString("o");
            TrackingServer.Receive(JsonMapper.ToJson(call));
        }
    }
}
