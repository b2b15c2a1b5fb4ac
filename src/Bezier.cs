using UnityEngine;

public static class Bezier {
    // p0 = start, p1 = control, p2 = end
	public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t) {
		// Clamping keeps the point between p0 and p2 for t outside 0..1.
		t = Mathf.Clamp01(t);
		float oneMinusT = 1f - t;
		return oneMinusT * oneMinusT * p0 + 2f * oneMinusT * t * p1 + t * t * p2;
	}

    // p0 = start, p1 = control, p2 = end
    public static Vector3 GetFirstDerivative (Vector3 p0, Vector3 p1, Vector3 p2, float t) {
		// The tangent is unnormalized and t is not clamped here; at t = 0 it equals 2 * (p1 - p0).
		return 2f * (1f - t) * (p1 - p0) + 2f * t * (p2 - p1);
	}
}
