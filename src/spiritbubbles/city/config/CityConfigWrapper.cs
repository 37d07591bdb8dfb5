/*
 * An asset wrapper that lets a serializable city configuration be stored as a ScriptableObject.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.city.config
{
    public class CityConfigWrapper : ScriptableObject
    {
        public CityConfig config;
    }
}
