/*
 * Keeps one lazily created scene object as the parent of rope renderers. Attach reparents a rope
 * and resets it to the origin with unit scale and no rotation, so its mesh draws at its vertex
 * coordinates as given.
 */
using UnityEngine;
using alsanor.spiritbubbles.gameplay;

public class RopeMeshGlobalParent : MonoBehaviour
{
    private static RopeMeshGlobalParent _instance;

    public static RopeMeshGlobalParent Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("RopeMeshGlobalParent").AddComponent<RopeMeshGlobalParent>();
            }
            return _instance;
        }
    }

    public void Attach(RopeMeshRenderer rope)
    {
        rope.transform.SetParent(this.transform, true);
        rope.transform.position = Vector3.zero;
        rope.transform.localScale = Vector3.one;
        rope.transform.rotation = Quaternion.identity;
    }
}
