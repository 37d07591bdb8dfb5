/*
 * Builds a quad-strip mesh that draws a rope from the points of a BaseRopeDescription, and can
 * fade it out. Start sizes the vertex, color, uv and triangle arrays once from the point count, so
 * that count must stay the same afterwards; UpdateMesh only rewrites vertex positions. Each inner
 * point gets four vertices, two just before it and two just after it along the rope, which forms a
 * short joint at bends; each end gets two. The collapse coroutine tweens collapseProgress, which
 * UpdateMesh turns into per-vertex alpha.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Needs a Mesh Filter and a Mesh Render attached. and assigned in the inspector
    /// </summary>
    public class RopeMeshRenderer : MonoBehaviour
    {
        public float halfThickness = 0.1f;
        public MeshRenderer meshRenderer;
        public BaseRopeDescription ropeDescription;
        public MeshFilter meshFilter;

        private int vertexCount;
        private Vector3[] vertices;
        private Color32[] colors32;
        private float collapseProgress = 0f; // value from 0f - 1f

        private void Start()
        {
            meshRenderer.sortingLayerName = SortingLayers.GAMEPLAY_ELEMENTS;
            // An order of -1 draws the rope behind renderers at order 0 or higher in the same
            // sorting layer.
            meshRenderer.sortingOrder = -1;

            // make it a child of the global container
            RopeMeshGlobalParent.Instance.Attach(this);

            int numPositions = ropeDescription.Points.Length;
            float length = ropeDescription.Length;

            Mesh mesh = new Mesh();
            mesh.MarkDynamic();

            // With 5 points there are 2 start vertices, 3×4 inner vertices and 2 end vertices, 16
            // in all, and 3×4+2 = 14 triangles, two for each consecutive pair of vertex pairs.
            vertexCount = 2 + (numPositions - 2) * 4 + 2;
            int numTriangles = (numPositions - 2) * 4 + 2;

            vertices = new Vector3[vertexCount];
            // The all-zero vertices are assigned first so the mesh already has the full vertex
            // count before the colors, uv and triangle arrays of that size are set.
            mesh.vertices = vertices;

            colors32 = new Color32[vertexCount];

            for (int i = 0; i < vertexCount; i++)
            {
                colors32[i].r = colors32[i].g = colors32[i].b = 255;
                colors32[i].a = 255;
            }

            mesh.colors32 = colors32;

            Vector2[] uv = new Vector2[vertexCount];

            uv[0] = new Vector2(0, 0);
            uv[1] = new Vector2(1, 0);

            float currentLength = 0f;

            for (int i = 1; i < numPositions - 1; i++)
            {
                // v is the distance summed along the rope from its start, measured once at Start.
                // Each inner pair sits halfThickness before or after that distance, matching the
                // vertex offsets in UpdateMesh.
                currentLength += (ropeDescription.Points[i - 1] - ropeDescription.Points[i]).magnitude;

                float v = currentLength;
                float t = halfThickness;

                uv[4 * i - 2] = new Vector2(0, v - t);
                uv[4 * i - 2 + 1] = new Vector2(1, v - t);
                uv[4 * i - 2 + 2] = new Vector2(0, v + t);
                uv[4 * i - 2 + 3] = new Vector2(1, v + t);
            }

            // The end pair takes v from ropeDescription.Length rather than from the summed
            // distances used for the inner pairs.
            uv[vertexCount - 2] = new Vector2(0, length);
            uv[vertexCount - 1] = new Vector2(1, length);

            mesh.uv = uv;

            int[] triangles = new int[numTriangles * 3];

            // Each pass joins vertex pairs (2i, 2i+1) and (2i+2, 2i+3) into a quad of two
            // triangles, so the strip follows the vertex index order.
            for (int i = 0; i < numTriangles / 2; i++)
            {
                triangles[6 * i] = 2 * i;
                triangles[6 * i + 1] = 2 * i + 1;
                triangles[6 * i + 2] = 2 * i + 2;

                triangles[6 * i + 3] = 2 * i + 1;
                triangles[6 * i + 4] = 2 * i + 3;
                triangles[6 * i + 5] = 2 * i + 2;
            }

            mesh.triangles = triangles;
            meshFilter.mesh = mesh;

            UpdateMesh();
        }

        public void UpdateMesh()
        {
            Mesh mesh = meshFilter.mesh;

            Vector2[] points = ropeDescription.Points;

            int pointsLength = points.Length;

            Vector2 point1 = points[0];
            Vector2 point2 = points[1];

            Vector2 deltaPoint = point2 - point1;
            var thicknessVec = deltaPoint.normalized * halfThickness;
            // The direction is turned by -90 degrees at halfThickness length. For example, a
            // direction of (1,0) gives (0,-0.1) at the default thickness, which puts the Up and
            // Down vertices on either side of the point.
            var orthoVec = new Vector2(thicknessVec.y, -1f * thicknessVec.x);

            var point1PosUp = point1 + orthoVec;
            var point1PosDown = point1 - orthoVec;

            vertices[0] = point1PosUp;
            vertices[1] = point1PosDown;

            for (int i = 1; i < pointsLength - 1; i++)
            {
                var currentPoint = points[i];
                var prevPoint = points[i - 1];
                var nextPoint = points[i + 1];

                // thickness vector
                var tDPrev = (currentPoint - prevPoint).normalized * halfThickness;
                var tOPrev = new Vector2(tDPrev.y, -1f * tDPrev.x);

                var cp1 = currentPoint - tDPrev + tOPrev;
                var cp2 = currentPoint - tDPrev - tOPrev;

                var tDNext = (nextPoint - currentPoint).normalized * halfThickness;
                var tONext = new Vector2(tDNext.y, -1f * tDNext.x);

                var cp3 = currentPoint + tDNext + tONext;
                var cp4 = currentPoint + tDNext - tONext;

                // bubbling
                var medianPoint = (cp1 + cp2 + cp3 + cp4) / 4f;
                var diffMP = currentPoint - medianPoint;

                vertices[4 * i - 2] = cp1 + diffMP;
                vertices[4 * i - 2 + 1] = cp2 + diffMP;
                vertices[4 * i - 2 + 2] = cp3 + diffMP;
                vertices[4 * i - 2 + 3] = cp4 + diffMP;
            }

            var pointEnd = points[pointsLength - 2];
            var pointEndLast = points[pointsLength - 1];

            var deltaPointEnd = pointEndLast - pointEnd;
            var tDL = deltaPointEnd.normalized * halfThickness;
            var tOE = new Vector2(tDL.y, -1f * tDL.x);

            var endPointPosUp = pointEndLast + tOE;
            var endPointPosDown = pointEndLast - tOE;

            vertices[vertexCount - 2] = endPointPosUp;
            vertices[vertexCount - 1] = endPointPosDown;

            // Colors are uploaded only while collapsing, so at zero progress the opaque white
            // colors from Start stay in place.
            if (collapseProgress > 0f)
            {
                UpdateMeshColors();
                mesh.colors32 = colors32;
            }

            mesh.vertices = vertices;

            // Passing false keeps the CPU copy of the mesh readable, so the next frame can write
            // its vertices again.
            mesh.UploadMeshData(false);
            mesh.RecalculateBounds();
        }

        private void UpdateMeshColors()
        {
            for (int i = 0; i < vertexCount; i++)
            {
                // x maps the vertex index onto roughly -2 to 2 along the strip, and alpha follows
                // 4(1-p) - x². At p = 0.5, alpha is full where |x| ≤ 1 and zero where |x| ≥ 1.41,
                // so the rope fades from both ends toward its middle.
                float x = (i - vertexCount / 2f) / vertexCount * 4f;
                float a = (4f * (1f - collapseProgress) - x * x) * 255f;
                colors32[i].a = (byte)(a > 255 ? 255 : (a < 0 ? 0 : a));
            }
        }

        public Coroutine CreateCollapseCoroutine()
        {
            return StartCoroutine(CollapseRoutine());
        }

        private IEnumerator CollapseRoutine()
        {
            // Tweens collapseProgress to 1 over 0.3 seconds and deactivates the object once the
            // tween completes. The fade only shows while UpdateMesh keeps running, because that is
            // where the colors are applied.
            yield return DOTween.To(() => collapseProgress, x => collapseProgress = x, 1f, 0.3f).SetId("Gameplay").SetAutoKill(true).SetRecyclable(true).WaitForCompletion();
            gameObject.SetActive(false);
        }
    }
}
