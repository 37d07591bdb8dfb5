/*
 * An asset mapping objective types to their progress-bar and menu icons. A lookup returns the
 * first description with the requested type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class ObjectiveDescription
    {
        public ObjectiveType type;
        public Sprite progressBarIcon;
        public Sprite menuIcon;
    }

    public class ObjectiveDescriptionsConfig : ScriptableObject
    {
        public List<ObjectiveDescription> descriptions;

        public ObjectiveDescription GetConfig(ObjectiveType type)
        {
            ObjectiveDescription description = descriptions.Find((ObjectiveDescription d) => d.type == type);
            // A missing description throws instead of returning null, so a level whose objective
            // is not listed fails as soon as the start-level dialog configures its icon.
            if (description == null)
            {
                throw new UnityException("Description not found for type: " + type);
            }
            return description;
        }
    }
}
