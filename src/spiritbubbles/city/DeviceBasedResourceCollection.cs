/*
 * Keeps a separate resource collection for each device id and sums them on demand, caching the
 * sum. AddResource writes only into the entry for the device it runs on and clears that cache.
 * MergeResources takes the union of the device ids in two copies. It keeps the single entry where
 * only one side has an id, and combines both entries through ResourceCollection.MergeWithMaximum
 * where both do.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Alsanor.DeviceInfo;

namespace alsanor.spiritbubbles.city
{
    [Serializable]
    public class DeviceBasedResourceCollection
    {
        /// <summary>
        /// Sum over all devices. It is null until first requested and again after each AddResource.
        /// </summary>
        private ResourceCollection _cachedResources;

        // key is the device id
        public Dictionary<string, ResourceCollection> _resourceCollections = new Dictionary<string, ResourceCollection>();

        public ResourceCollection GetResources()
        {
            if (_cachedResources == null)
            {
                _cachedResources = new ResourceCollection();
                foreach (KeyValuePair<string, ResourceCollection> keyValues in _resourceCollections)
                {
                    _cachedResources.AddResourceCollection(keyValues.Value);
                }
            }
            // Returns the cached instance itself, so the caller and later calls share one object
            // until the next AddResource.
            return _cachedResources;
        }

        private void InvalidateCachedResources()
        {
            _cachedResources = null;
        }

        public void AddResource(Resource resource)
        {
            string deviceId = DeviceId.uniqueIdentifier;
            // The current device's entry is created the first time something is added from that
            // device.
            if (!_resourceCollections.ContainsKey(deviceId))
            {
                _resourceCollections[deviceId] = new ResourceCollection();
            }

            _resourceCollections[deviceId].AddResource(resource);
            InvalidateCachedResources();
        }

        public static DeviceBasedResourceCollection MergeResources(DeviceBasedResourceCollection dbrc1, DeviceBasedResourceCollection dbrc2)
        {
            DeviceBasedResourceCollection result = new DeviceBasedResourceCollection();

            // The HashSet holds each device id once, even when both inputs have it, so each device
            // is merged once.
            HashSet<string> identifiers = new HashSet<string>();

            foreach (string key in dbrc1._resourceCollections.Keys)
            {
                identifiers.Add(key);
            }

            foreach (string key in dbrc2._resourceCollections.Keys)
            {
                identifiers.Add(key);
            }

            foreach (string identifier in identifiers)
            {
                ResourceCollection rc1;
                dbrc1._resourceCollections.TryGetValue(identifier, out rc1);
                ResourceCollection rc2;
                dbrc2._resourceCollections.TryGetValue(identifier, out rc2);

                ResourceCollection mergedCollection;
                // When one side lacks the id, that input's collection object is stored directly,
                // so the result shares it with the input.
                if (rc1 == null)
                {
                    mergedCollection = rc2;
                }
                else if (rc2 == null)
                {
                    mergedCollection = rc1;
                }
                else
                {
                    mergedCollection = ResourceCollection.MergeWithMaximum(rc1, rc2);
                }
                result._resourceCollections[identifier] = mergedCollection;
            }

            // The result's cache starts null, so its first GetResources sums the merged entries.
            return result;
        }
    }
}
