/*
 * Editor marker for a building element type; clicking children selects this object.
 */
using UnityEngine;

[SelectionBase]
public class BuildingElementGizmo : MonoBehaviour {
    public alsanor.spiritbubbles.city.BuildingElementType type;
}
