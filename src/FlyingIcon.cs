/*
 * Component holding the sprite renderer that a flying resource icon draws with.
 */
using UnityEngine;

public class FlyingIcon : MonoBehaviour
{
    public SpriteRenderer image;
}
