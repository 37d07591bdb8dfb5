/*
 * Circle given by a 2D center and a radius.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public struct CircularAreaVO
    {
        public Vector2 center;
        public float radius;
    }
}
