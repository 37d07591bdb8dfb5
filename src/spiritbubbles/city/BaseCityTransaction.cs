/*
 * Base for one change to the city: each subclass applies it to the given config and progress and
 * may add values to the tracking data.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public abstract class BaseCityTransaction
    {
        public abstract void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData);
    }
}
