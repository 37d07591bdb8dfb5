/*
 * An asset holding the coin icon in a normal and a faded form, plus per-package icons keyed by
 * string id. The reward rows use the faded icon for beaten tiers and the normal icon otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    [Serializable]
    public class CoinsPackageDescription
    {
        public string id;
        public Sprite icon;
    }

    //The big icon that appears next to the rewards labels
    public class CoinsShopDescriptionsConfig : ScriptableObject, ICoinsShopDescriptionsConfig
    {
        public Sprite icon;
        public Sprite iconFaded;

        /// <summary>
        /// Starts as an empty list, so a lookup on an unfilled asset finds nothing instead of
        /// failing on a null list.
        /// </summary>
        public List<CoinsPackageDescription> packageEntries = new List<CoinsPackageDescription>();

        public Sprite GetIcon()
        {
            return icon;
        }

        public Sprite GetIconFaded()
        {
            return iconFaded;
        }

        public CoinsPackageDescription GetDescriptionForId(string id)
        {
            // This is an exact, case-sensitive string match. The first package with that id wins,
            // and null comes back when none matches.
            return packageEntries.Find((CoinsPackageDescription e) => e.id == id);
        }

    }
}
