/*
 * A serializable base for city node configs, giving each node the path that lookups match on.
 */
using System;

namespace alsanor.spiritbubbles.city.config
{
    [Serializable]
    public abstract class BaseCityNodeConfig
    {
        public NodePath path;
    }
}
