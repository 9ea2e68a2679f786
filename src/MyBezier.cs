/*
 * Samples a quadratic Bezier curve from the first three transforms into 11 points for path tweens
 * and gizmos; at least three transforms are needed.
 */
using UnityEngine;

public static class MyBezier
{
    public static Vector3[] GetBezier(Transform[] controlPoints)
    {
        //根据点数组生成贝塞尔曲线
        int numSamples = 50;

        Vector3[] realPoints = new Vector3[11];
        int index = 0;

        // i runs from 0 to 50 and every fifth step is kept, giving t = 0, 0.1, ..., 1.0 and
        // exactly 11 points.
        for (int i = 0; i <= numSamples; i++)
        {
            if (i % 5 == 0)//实现的点放在画的点中间，不需要那么多点
            {

                float t = (float)i / numSamples;

                realPoints[index] = CalculateCubicBezierPoint(t,
                    controlPoints[0].position,
                    controlPoints[1].position,
                    controlPoints[2].position);
                index++;
            }
        }
        return realPoints;
    }

    static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        //计算出t值对应的路径点
        float u = 1f - t;
        float tt = t * t;
        float uu = u * u;
        float utt = t * u;

        Vector3 p = uu * p0;
        p += 2f * utt * p1;
        p += tt * p2;
        return p;
    }

}
