/*
 * Read-only round state: start time, duration, id, level number and name, and totals of played,
 * lost and won rounds.
 */
using System;

namespace Alsanor.Tracking
{
    public interface IRoundData
    {
        DateTime lastRoundSessionStart { get; }

        Double roundDuration { get; }

        string roundId { get; }

        int level { get; }

        string levelName { get; }

        int playedRoundsInTotal { get; }

        int lostRoundsInTotal { get; }

        int wonRoundsInTotal { get; }
    }
}
