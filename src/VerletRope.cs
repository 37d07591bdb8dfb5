/*
 * Simulates a rope hung between two Rigidbody2D anchors with Verlet integration. Start lays
 * numPoints points on a straight line between the rotated anchor offsets and hands the positions
 * array to verletRopeDescription. Each LateUpdate pins both ends to the anchors, moves the points
 * under gravity and runs three length-constraint passes, re-pinning the ends after each pass. It
 * then passes the positions on and has ropeMeshRenderer rebuild its mesh.
 */
using UnityEngine;
using alsanor.spiritbubbles.gameplay;

public class VerletRope : MonoBehaviour
{
    public Rigidbody2D origin;
    public Vector2 originOffset;
    public Rigidbody2D target;
    public Vector2 targetOffset;
    public float length;
    public int numPoints;

    public VerletRopeDescription verletRopeDescription;

    public RopeMeshRenderer ropeMeshRenderer;

    public Vector2[] positions;
    Vector2[] previous;

    float segmentLength;

    void Start()
    {
        // Two points is the minimum, because the segment length divides by numPoints - 1 and both
        // ends are pinned.
        if (numPoints < 2) numPoints = 2;

        positions = new Vector2[numPoints];
        previous = new Vector2[numPoints];

        // For example, a length of 3 with 4 points gives three segments, each resting at 1 unit.
        segmentLength = length / (numPoints - 1);

        float angle1 = origin.transform.localRotation.eulerAngles.z / 180f * Mathf.PI;
        float angle2 = target.transform.localRotation.eulerAngles.z / 180f * Mathf.PI;

        float cosAngle1 = Mathf.Cos(angle1);
        float sinAngle1 = Mathf.Sin(angle1);

        // Rotates the offset by the anchor's local z rotation, converted from degrees to radians,
        // so the attachment point turns with the body. For example, at 90 degrees an offset of
        // (1,0) becomes (0,1).
        var r1 = new Vector2(cosAngle1 * originOffset.x - 1f * sinAngle1 * originOffset.y,sinAngle1 * originOffset.x + cosAngle1 * originOffset.y);

        float cosAngle2 = Mathf.Cos(angle2);
        float sinAngle2 = Mathf.Sin(angle2);

        var r2 = new Vector2(cosAngle2 * targetOffset.x - sinAngle2 * targetOffset.y, sinAngle2 * targetOffset.x + cosAngle2 * targetOffset.y);

        var point1 = new Vector2(origin.transform.position.x, origin.transform.position.y) + r1;
        var point2 = new Vector2(target.transform.position.x, target.transform.position.y) + r2;

        for (int i = 0; i < numPoints; i++)
        {
            positions[i] = Vector2.Lerp(point1, point2, i / (float)(numPoints - 1));
            previous[i] = positions[i];
        }

        verletRopeDescription.Setup(positions, length);
    }

    void Verlet()
    {
        float dt = Time.deltaTime;
        // Position Verlet computes x_new = 2x - x_prev + g*dt*dt, so velocity is held only in the
        // gap between positions and previous.
        var gravityVec = Vector2.down * 9.81f * dt * dt;

        for (int i = 1; i < numPoints; i++)
        {
            Vector2 tmp = positions[i];
            positions[i] = 2f * positions[i] - previous[i] + gravityVec;
            previous[i] = tmp;
        }
    }

    void Constraints()
    {
        for (int i = 0; i < numPoints - 1; i++)
        {
            Vector2 diff = positions[i + 1] - positions[i];
            float diffLength = diff.magnitude;
            float error = (diffLength - segmentLength) / diffLength;

            // Only stretched segments are corrected, so the rope can go slack but cannot stretch,
            // and each end of a segment moves half the excess. For example, a segment 1.5 long
            // against a rest length of 1 gives an error of 1/3, which pulls each point 0.25 toward
            // the other.
            if (error > 0f)
            {
                positions[i] += 0.5f * error * diff;
                positions[i + 1] -= 0.5f * error * diff;
            }
        }
    }

    Vector2 VelocityAt(int index)
    {
        return 0.5f * (positions[index] - previous[index]) / Time.fixedDeltaTime;
    }

    private void LateUpdate()
    {
        float angle1 = origin.transform.localRotation.eulerAngles.z / 180f * Mathf.PI;
        float angle2 = target.transform.localRotation.eulerAngles.z / 180f * Mathf.PI;

        float cosAngle1 = Mathf.Cos(angle1);
        float sinAngle1 = Mathf.Sin(angle1);

        var r1 = new Vector2(cosAngle1 * originOffset.x - 1f * sinAngle1 * originOffset.y, sinAngle1 * originOffset.x + cosAngle1 * originOffset.y);

        float cosAngle2 = Mathf.Cos(angle2);
        float sinAngle2 = Mathf.Sin(angle2);

        var r2 = new Vector2(cosAngle2 * targetOffset.x - sinAngle2 * targetOffset.y, sinAngle2 * targetOffset.x + cosAngle2 * targetOffset.y);

        var point1  = new Vector2(origin.transform.position.x, origin.transform.position.y) + r1;
        var point2  = new Vector2(target.transform.position.x, target.transform.position.y) + r2;

        positions[0] = point1;
        positions[numPoints - 1] = point2;

        Verlet();

        for (int i = 0; i < 3; i++)
        {
            Constraints();

            positions[0] = point1;
            positions[numPoints - 1] = point2;
        }

        verletRopeDescription.UpdatePositions(positions);
        ropeMeshRenderer.UpdateMesh();
    }
}
