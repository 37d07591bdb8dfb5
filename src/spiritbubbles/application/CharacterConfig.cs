/*
 * Holds a serializable list of entries that pair a character type with a sprite and a name, and
 * looks an entry up by type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class CharacterConfigEntry
    {
        public CharacterType type;
        public Sprite sprite;
        public string name;
    }

    [System.Serializable]
    public class CharacterConfig
    {
        public List<CharacterConfigEntry> entries;

        public CharacterConfigEntry GetEntryForType(CharacterType type)
        {
            // Find returns the first entry whose type matches, or null when none does, so any
            // later duplicates are never returned.
            return entries.Find(e => e.type == type);
        }
    }
}
