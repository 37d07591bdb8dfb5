using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Hangs a rope between the bodies of two grid nodes: a VerletRope simulating its points and a
	/// RopeMeshRenderer drawing them. A rope starts culled (inactive) until the level brings it
	/// into reach.
	/// </summary>
	public class RopesEngine : BaseEngine, IRopesEngine
	{
		public int pointsPerRope = 10;
		/// <summary>
		/// A rope is this much longer than the distance between its nodes, so it sags a little.
		/// </summary>
		public float slack = 1.1f;
		public float halfThickness = 0.06f;

		/// <summary>
		/// Both grid nodes in the rope's data must already have their behaviours, each with a
		/// Rigidbody2D, because the rope hangs between those bodies.
		/// </summary>
		public void CreateRope(RopeConfig ropeConfig, RopeData rope)
		{
			Rigidbody2D origin = NodeBody(rope.connectedGridNodes[0]);
			Rigidbody2D target = NodeBody(rope.connectedGridNodes[1]);
			if (origin == null || target == null)
			{
				SBDebug.LogError("A rope needs two grid nodes with bodies", string.Join(",", ropeConfig.bubbleRefs));
				return;
			}

			var ropeObject = new GameObject("Rope");
			// Culled: nothing of it runs until UncullRope.
			ropeObject.SetActive(false);
			ropeObject.transform.SetParent(transform, false);

			var verletRope = ropeObject.AddComponent<VerletRope>();
			verletRope.origin = origin;
			verletRope.target = target;
			verletRope.length = Vector2.Distance(origin.transform.position, target.transform.position) * slack;
			verletRope.numPoints = pointsPerRope;
			verletRope.verletRopeDescription = ropeObject.AddComponent<VerletRopeDescription>();

			var ropeMeshRenderer = ropeObject.AddComponent<RopeMeshRenderer>();
			ropeMeshRenderer.halfThickness = halfThickness;
			ropeMeshRenderer.ropeDescription = verletRope.verletRopeDescription;
			ropeMeshRenderer.meshFilter = ropeObject.AddComponent<MeshFilter>();
			ropeMeshRenderer.meshRenderer = ropeObject.AddComponent<MeshRenderer>();
			verletRope.ropeMeshRenderer = ropeMeshRenderer;

			rope.Behaviour = verletRope;
			// The rope comes into reach with the first of its ends.
			rope.physicsCullingInfo.initialYPos = Mathf.Min(origin.transform.position.y, target.transform.position.y);
		}

		public void UncullRope(RopeData ropeData)
		{
			VerletRope verletRope = GetBehaviourFromData(ropeData);
			if (verletRope != null)
			{
				verletRope.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// A rope in view stops following its nodes and fades out where it is; a culled one just
		/// goes.
		/// </summary>
		public void DestroyRope(RopeData rope)
		{
			VerletRope verletRope = GetBehaviourFromData(rope);
			rope.Behaviour = null;
			if (verletRope == null)
			{
				return;
			}
			if (!verletRope.gameObject.activeInHierarchy)
			{
				Destroy(verletRope.gameObject);
				return;
			}
			verletRope.enabled = false;
			StartCoroutine(CollapseRoutine(verletRope.ropeMeshRenderer));
		}

		private IEnumerator CollapseRoutine(RopeMeshRenderer ropeMeshRenderer)
		{
			ropeMeshRenderer.CreateCollapseCoroutine();
			// The fade only shows while the mesh is rebuilt, which the rope no longer does. The
			// first rebuild waits a frame, for a rope uncovered this frame to have started.
			yield return null;
			while (ropeMeshRenderer != null && ropeMeshRenderer.gameObject.activeInHierarchy)
			{
				ropeMeshRenderer.UpdateMesh();
				yield return null;
			}
			if (ropeMeshRenderer != null)
			{
				Destroy(ropeMeshRenderer.gameObject);
			}
		}

		private static Rigidbody2D NodeBody(GridNodeData gridNode)
		{
			GridNodeBehaviour behaviour = gridNode.Behaviour;
			return behaviour != null ? behaviour.GetComponent<Rigidbody2D>() : null;
		}
	}
}
