/*
 * Gives a collider on the balloon's bottom part a serialized reference to its balloon behaviour.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveBalloonBottomBehaviour : MonoBehaviour
    {
        public ObjectiveBalloonBehaviour balloonBehaviour;
    }
}
