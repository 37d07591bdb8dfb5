/*
 * Exposes the FeatureFlags owned by the scene's FeatureFlagsContainer through a static accessor.
 * The accessor searches the scene once and caches the component it finds.
 */
using UnityEngine;

namespace alsanor.spiritbubbles
{
    public class FeatureFlagsContainer : MonoBehaviour
    {
        public readonly FeatureFlags featureFlags = new FeatureFlags();

        public static FeatureFlags Instance
        {
            get
            {
                // With no container in the scene, the search runs again on every access and null
                // is returned.
                if (cachedInstance == null)
                {
                    cachedInstance = FindObjectOfType<FeatureFlagsContainer>();
                }

                if (cachedInstance != null)
                {
                    return cachedInstance.featureFlags;
                }

                return null;
            }
        }

        private static FeatureFlagsContainer cachedInstance;
    }
}
