/*
 * Current lives and the time the next refill is due. A new model starts with five lives.
 */
using System;
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
    public class LivesModel
    {
        public DateTime nextIncrementTime;
        public int lives = 5;
    }
}
