/*
 * Tests whether a point lies inside a strip of half-width w that joins two centre points, and
 * draws that strip with Gizmos. Each IsPointInQuad overload builds two corners beside each end and
 * passes them to IsPointInRect, which compares sums of TriangleArea results. The sideways
 * direction comes either from a transform's right axis or from the horizontal perpendicular of a
 * segment. The DrawQuad overloads repeat the corner formulas and trace the outline in magenta.
 */
using UnityEngine;

class GroundUtil
{
    /// <summary>
    /// P(x,y),Quad中的（x,z)
    /// </summary>
    /// <param name="P"></param>
    /// <param name="A"></param>
    /// <param name="B"></param>
    /// <param name="C"></param>
    /// <param name="w"></param>
    /// <returns></returns>
    public static bool IsPointInQuad(Vector3 P, Vector3 A, Vector3 B, Vector3 C, float w)
    {
        // Copies of A, B and C are moved to P's height, so only x and z affect the test; if all
        // three coincide the strip has no direction, and only an exact match with A counts.
        C.y = B.y = A.y = P.y;
        if (A == B && B == C && C == A)
        {
            return (P == A);
        }
        Vector3 ab = B - A;
        // Crossing the segment with world up gives a horizontal perpendicular; normalizing it
        // makes w a distance in world units, so a and a_ sit w either side of A.
        Vector3 aswl = Vector3.Cross(ab, Vector3.up).normalized;
        Vector3 a = A + aswl * w;
        Vector3 a_ = A - aswl * w;
        Vector3 bc = C - B;
        Vector3 bswl = Vector3.Cross(bc, Vector3.up).normalized;
        Vector3 b = B + bswl * w;
        Vector3 b_ = B - bswl * w;

        // Corners go in as a, a_, b, b_, the order IsPointInRect expects, with a_ and b as the
        // diagonal it splits the strip along.
        return IsPointInRect(P, a, a_, b, b_);
    }

    /// <summary>
    /// P(x,y),Quad中的（x,z)
    /// </summary>
    /// <param name="P"></param>
    /// <param name="ATR"></param>
    /// <param name="B"></param>
    /// <param name="w"></param>
    /// <returns></returns>
    public static bool IsPointInQuad(Vector3 P, Transform ATR, Vector3 B, float w)
    {
        Vector3 A = ATR.position;
        // Here A's edge follows ATR's right axis instead of the segment, so a lies w to ATR's left
        // and a_ w to its right.
        Vector3 nb = -ATR.right;
        A.y = B.y = P.y;
        Vector3 a = A + nb * w;
        Vector3 a_ = A - nb * w;
        Vector3 bc = B - A;
        Vector3 bswl = Vector3.Cross(bc, Vector3.up).normalized;
        Vector3 b = B + bswl * w;
        Vector3 b_ = B - bswl * w;

        return IsPointInRect(P, a, a_, b, b_);
    }

    /// <summary>
    /// P(x,y),Quad中的（x,z)
    /// </summary>
    /// <param name="P"></param>
    /// <param name="A"></param>
    /// <param name="BTR"></param>
    /// <param name="w"></param>
    /// <returns></returns>
    public static bool IsPointInQuad(Vector3 P, Vector3 A, Transform BTR, float w)
    {
        Vector3 B = BTR.position;
        Vector3 nb = -BTR.right;
        A.y = B.y = P.y;
        Vector3 bc = B - A;
        Vector3 bswl = Vector3.Cross(bc, Vector3.up).normalized;
        // The perpendicular is flipped when it points against -BTR.right, keeping a and b on the
        // same side; otherwise the corners form a crossed shape that the area test does not match.
        if (Vector3.Dot(nb, bswl) < 0)
            bswl *= -1;
        Vector3 a = A + bswl * w;
        Vector3 a_ = A - bswl * w;
        Vector3 b = B + nb * w;
        Vector3 b_ = B - nb * w;

        return IsPointInRect(P, a, a_, b, b_);
    }

    /// <summary>
    /// P(x,y),Quad中的（x,z)
    /// </summary>
    /// <param name="P"></param>
    /// <param name="ATR"></param>
    /// <param name="BTR"></param>
    /// <param name="w"></param>
    /// <returns></returns>
    public static bool IsPointInQuad(Vector3 P, Transform ATR, Transform BTR, float w)
    {
        Vector3 A = ATR.position;
        Vector3 B = BTR.position;
        A.y = B.y = P.y;
        Vector3 a = A - ATR.right * w;
        Vector3 a_ = A + ATR.right * w;
        Vector3 b = B - BTR.right * w;
        Vector3 b_ = B + BTR.right * w;
        return IsPointInRect(P, a, a_, b, b_);
    }
    
    public static void DrawQuad(Vector3 A, Vector3 B, Vector3 C, float w)
    {
        Vector3 ab = B - A;
        Vector3 aswl = Vector3.Cross(ab, Vector3.up).normalized;
        Vector3 a = A + aswl * w;
        Vector3 a_ = A - aswl * w;
        Vector3 bc = C - B;
        Vector3 bswl = Vector3.Cross(bc, Vector3.up).normalized;
        Vector3 b = B + bswl * w;
        Vector3 b_ = B - bswl * w;
        
        // Unlike IsPointInQuad, heights are not flattened, so the outline is drawn at the points'
        // own heights.
        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(a, a_);
        Gizmos.DrawLine(a_, b_);
        Gizmos.DrawLine(b_, b);
        Gizmos.DrawLine(b, a);
    }

    public static void DrawQuad(Transform ATR, Transform BTR, float w)
    {
        Vector3 A = ATR.position;
        Vector3 B = BTR.position;
        Vector3 a = A - ATR.right * w;
        Vector3 a_ = A + ATR.right * w;
        Vector3 b = B - BTR.right * w;
        Vector3 b_ = B + BTR.right * w;

        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(a, a_);
        Gizmos.DrawLine(a_, b_);
        Gizmos.DrawLine(b_, b);
        Gizmos.DrawLine(b, a);
    }

    public static void DrawQuad(Vector3 A, Transform Btr, float w)
    {
        Vector3 B = Btr.position;

        Vector3 nb = -Btr.right;
        Vector3 bc = B - A;
        Vector3 bswl = Vector3.Cross(bc, Vector3.up).normalized;
        Vector3 a = A + bswl * w;
        Vector3 a_ = A - bswl * w;
        Vector3 b = B + nb * w;
        Vector3 b_ = B - nb * w;

        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(a, a_);
        Gizmos.DrawLine(a_, b_);
        Gizmos.DrawLine(b_, b);
        Gizmos.DrawLine(b, a);
    }

    public static void DrawQuad(Transform Atr, Vector3 B, float w)
    {
        Vector3 A = Atr.position;

        Vector3 nb = -Atr.right;
        Vector3 bc = B - A;
        Vector3 bswl = Vector3.Cross(bc, Vector3.up).normalized;
        Vector3 a = A + nb * w;
        Vector3 a_ = A - nb * w;
        Vector3 b = B + bswl * w;
        Vector3 b_ = B - bswl * w;

        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(a, a_);
        Gizmos.DrawLine(a_, b_);
        Gizmos.DrawLine(b_, b);
        Gizmos.DrawLine(b, a);
    }

    static bool IsPointInRect(Vector3 P, Vector3 A, Vector3 B, Vector3 C, Vector3 D)
    {
        // The strip's area is triangles a,a_,b plus a_,b,b_; totalV1 sums triangles from P to each
        // side, which equals it only when P is inside. Example: corners
        // (-1,0,0),(1,0,0),(-1,0,4),(1,0,4) give 8; P (0,0,2) gives 2+2+2+2=8 and passes, P
        // (0,0,5) gives 2+5+2+1=10 and fails.
        float total = TriangleArea(A, B, C) + TriangleArea(B, C, D);
        float totalV1 = TriangleArea(A, P, C) + TriangleArea(A, P, B) + TriangleArea(B, P, D) + TriangleArea(C, P, D);
        // The 0.1 tolerance is an absolute area, so points slightly outside a side still pass,
        // within a margin that is thinner along longer sides.
        if (Mathf.Abs(totalV1 - total) < 0.1f)
        {
            return true;
        }
        return false;
    }

    static float TriangleArea(Vector3 A, Vector3 B, Vector3 C)
    {
        // Heron's formula from half the perimeter s: sides 3, 4 and 5 give s = 6 and area
        // sqrt(6·3·2·1) = 6.
        float DistanceAB = (A - B).magnitude;
        float DistanceBC = (B - C).magnitude;
        float DistanceCA = (C - A).magnitude;
        float HalfTotalDistance = (DistanceAB + DistanceBC + DistanceCA) * 0.5f;
        return Mathf.Sqrt(HalfTotalDistance * (HalfTotalDistance - DistanceAB) * (HalfTotalDistance - DistanceBC) * (HalfTotalDistance - DistanceCA));
    }
}
