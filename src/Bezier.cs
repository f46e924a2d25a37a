/*
 * Moves its GameObject along a Bézier curve over m_duration seconds and then destroys it. Control
 * points come from initWithVec3, which also snaps the object to the first point, or from
 * initWithList. Each Update advances the elapsed time and places the object at the curve point for
 * time divided by duration.
 */
using UnityEngine;
using System.Collections.Generic;



public class Bezier : MonoBehaviour
{
    public float m_duration = 0;
    private float m_time = 0;
    public List<Vector3> m_curvePoint;

    public void initWithVec3(Vector3 v1, Vector3 v2, Vector3 v3)
    {
        transform.localPosition = v1;

        m_curvePoint = new List<Vector3>();
        m_curvePoint.Add(v1);
        m_curvePoint.Add(v2);
        m_curvePoint.Add(v3);
    }

    public void initWithList(List<Vector3> lt)
    {
        m_curvePoint = lt;
    }


    /// <summary>
    /// Sums the Bernstein form per axis: point j is weighted by n!/(j!(n-j)!)·(1-f)^(n-j)·f^j,
    /// where n is the point count minus one. With three points and f = 0.5 the weights are 0.25,
    /// 0.5 and 0.25.
    /// </summary>
    Vector3 getCurrentPoint(float f)
    {
        float n = calculate(m_curvePoint.Count - 1);
        Vector3 v = Vector3.zero;
        for(int i = 0; i < 3; i++)
        {
            for(int j = 0; j < m_curvePoint.Count; j++)
            {
                v[i] += n / (calculate(j) * calculate(m_curvePoint.Count - 1 - j)) * m_curvePoint[j][i] * Mathf.Pow(1 - f, m_curvePoint.Count - 1 - j) * Mathf.Pow(f, j);
            }
        }

        return v;
    }

    int calculate(int n)
    {   
        if (n < 0)
        {
            Debug.LogError("n<0");
        }
        if (n == 0)
            return 1;
        return n * calculate(n - 1);
    }

    float getProgress()
    {
        return m_time / m_duration;
    }

    // Update is called once per frame
    public void Update()
    {
        if (m_curvePoint == null || m_curvePoint.Count <= 0)
            return;
        m_time += Time.deltaTime;
        // Progress is not clamped, so the final frame places the object using a value at or above
        // 1 before it is destroyed.
        transform.localPosition = getCurrentPoint(getProgress());

        if (getProgress() >= 1)
        {
            onFinish();
        }
    }

    void onFinish()
    {
        Destroy(gameObject);
    }

}
