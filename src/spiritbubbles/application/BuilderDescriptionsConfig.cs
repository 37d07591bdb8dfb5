/*
 * An asset that maps building types to their sprites. Lookups scan the entries list in order and
 * return the first entry whose type matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
    [Serializable]
    public class BuilderDescriptionConfigEntry
    {
        public BuildingType type;
        public Sprite icon;
        public Sprite mapIcon;
        public Sprite pedestalIcon;
        public Sprite pedestalIconFaded;
        public Sprite standingIcon;
    }

    public class BuilderDescriptionsConfig : ScriptableObject, IBuilderDescriptionsConfig
    {
        public List<BuilderDescriptionConfigEntry> entries;

        public BuilderDescriptionConfigEntry GetDescriptionForType(BuildingType type)
        {
            // List.Find returns null when no entry has this type. Callers that read a sprite
            // straight off the result need an entry for every type they pass.
            return entries.Find((BuilderDescriptionConfigEntry e) => e.type == type);
        }
    }
}
