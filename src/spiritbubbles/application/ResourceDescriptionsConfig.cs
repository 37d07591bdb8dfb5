/*
 * An asset that maps resource types to their icons: normal, gray and factory-progress-bar. A
 * lookup returns the first entry with the requested type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.application
{
    [Serializable]
    public class ResourceDescriptionConfigEntry
    {
        public Resource.Type type;
        public Sprite icon;
        public Sprite grayIcon;
        public Sprite factoryProgressBarIcon;
    }

    public class ResourceDescriptionConfig : ScriptableObject, IResourceDescriptionConfig
    {
        public List<ResourceDescriptionConfigEntry> entries;

        public ResourceDescriptionConfigEntry GetDescriptionForType(Resource.Type type)
        {
            // List.Find yields null for a type with no entry, so every resource type shown in the
            // UI needs a matching entry here.
            return entries.Find((ResourceDescriptionConfigEntry e) => e.type == type);
        }
    }
}
