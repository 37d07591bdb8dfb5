using System;
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.Tracking
{
    /// <summary>
    /// Follows the rounds the player plays: the current round's id, level and running time, and
    /// the totals of rounds played, won and lost, which are kept across sessions.
    /// </summary>
    public class RoundTracker
    {
        public enum RoundOutcome
        {
            win,
            loss
        }

        const string PLAYED_KEY = "TRACKING_ROUNDS_PLAYED";
        const string WON_KEY = "TRACKING_ROUNDS_WON";
        const string LOST_KEY = "TRACKING_ROUNDS_LOST";

        float _startTime;
        float _endTime;
        bool _isRunning;

        /// <summary>
        /// Seconds of the running round so far, or of the last round once it ended.
        /// </summary>
        public double roundDuration
        {
            get { return (_isRunning ? Time.realtimeSinceStartup : _endTime) - _startTime; }
        }

        public string roundId { get; private set; }

        public int level { get; private set; }

        public int playedRoundsInTotal
        {
            get { return PlayerPrefs.GetInt(PLAYED_KEY, 0); }
        }

        public int lostRoundsInTotal
        {
            get { return PlayerPrefs.GetInt(LOST_KEY, 0); }
        }

        public int wonRoundsInTotal
        {
            get { return PlayerPrefs.GetInt(WON_KEY, 0); }
        }

        public void StartRound(int level)
        {
            this.level = level;
            roundId = Guid.NewGuid().ToString("N");
            _startTime = Time.realtimeSinceStartup;
            _isRunning = true;
            Count(PLAYED_KEY);
        }

        /// <summary>
        /// Ends the running round; an outcome without a running round is not counted.
        /// </summary>
        public void EndRound(RoundOutcome outcome)
        {
            if (!_isRunning) return;
            _isRunning = false;
            _endTime = Time.realtimeSinceStartup;
            Count(outcome == RoundOutcome.win ? WON_KEY : LOST_KEY);
        }

        /// <summary>
        /// Adds the round fields to a tracking call, overwriting keys already there.
        /// </summary>
        public void AddParameters(Dictionary<string, object> data)
        {
            data["rnd_id"] = roundId;
            data["rnd_lvl"] = level;
            data["rnd_dur"] = Math.Round(roundDuration, 2);
            data["rnd_played"] = playedRoundsInTotal;
            data["rnd_won"] = wonRoundsInTotal;
            data["rnd_lost"] = lostRoundsInTotal;
        }

        static void Count(string key)
        {
            PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
            PlayerPrefs.Save();
        }
    }
}
