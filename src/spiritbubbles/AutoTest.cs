/*
 * A Unity component with no fields or methods of its own.
 */
using UnityEngine;

namespace alsanor.spiritbubbles
{
    public class AutoTest : MonoBehaviour
    {
    }
}
