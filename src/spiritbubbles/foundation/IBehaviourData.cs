/*
 * Links data to a settable MonoBehaviour of type T.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    public interface IBehaviourData<T> where T : MonoBehaviour
    {
        T Behaviour { get; set; }
    }
}
