// Stand-in for the rope and spline library that Rope.cs uses: AnimationSpline lays a rope's joints
// along the curve through its nodes' current positions. SplineKeyframe is only the type of a field.
using System.Collections.Generic;
using UnityEngine;

public class SplineKeyframe {
}

public class AnimationSpline {
	List<Vector3> points = new List<Vector3>();
	List<float> lengths = new List<float>();

	/// <summary>
	/// smooth: a curve through the nodes, else straight segments; close: the curve returns to the
	/// first node; keepDistance: each joint at its distance from the one before, else spread along
	/// the curve; fixTwoSides: the last joint on the last node; chainsOrient: the Orient axis of each
	/// joint turned along the curve, -1 for none. Returns the curve's length.
	/// </summary>
	public float AnimationRope(Transform parent, Mesh mesh, Transform[] nodes, Transform[] joints, bool smooth, bool keepDistance, bool close, bool fixTwoSides, float[] distances, int chainsOrient) {
		List<Vector3> knots = new List<Vector3>();
		foreach (Transform node in nodes) {
			knots.Add(node.position);
		}
		if (close) {
			knots.Add(knots[0]);
		}
		points.Clear();
		lengths.Clear();
		int steps = smooth ? 8 : 1;
		for (int i = 0; i < knots.Count - 1; i++) {
			Vector3 p0 = knots[i > 0 ? i - 1 : close ? knots.Count - 2 : i], p1 = knots[i], p2 = knots[i + 1];
			Vector3 p3 = knots[i + 2 < knots.Count ? i + 2 : close ? 1 : i + 1];
			for (int s = 0; s < steps; s++) {
				float t = (float)s / steps;
				// Catmull-Rom through p1 and p2.
				points.Add(0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t * t + (3 * p1 - p0 - 3 * p2 + p3) * t * t * t));
			}
		}
		points.Add(knots[knots.Count - 1]);
		float length = 0;
		for (int i = 0; i < points.Count; i++) {
			length += i == 0 ? 0 : Vector3.Distance(points[i - 1], points[i]);
			lengths.Add(length);
		}
		float at = 0;
		for (int i = 0; i < joints.Length; i++) {
			at = keepDistance ? (i == 0 ? 0 : at + distances[i]) : length * i / Mathf.Clamp(joints.Length - 1, 1, joints.Length);
			if (fixTwoSides && i == joints.Length - 1) {
				at = length;
			}
			Vector3 tangent;
			joints[i].position = PointAt(at, out tangent);
			if (chainsOrient >= 0 && tangent != Vector3.zero) {
				Quaternion axis = chainsOrient == (int)Orient.right ? Quaternion.Euler(0, -90, 0) : chainsOrient == (int)Orient.up ? Quaternion.Euler(90, 0, 0) : Quaternion.identity;
				joints[i].rotation = Quaternion.LookRotation(tangent, Vector3.up) * axis;
			}
		}
		return length;
	}

	Vector3 PointAt(float at, out Vector3 tangent) {
		int i = 1;
		while (i < points.Count - 1 && lengths[i] < at) {
			i++;
		}
		if (points.Count < 2) {
			tangent = Vector3.zero;
			return points[0];
		}
		float segment = lengths[i] - lengths[i - 1];
		tangent = (points[i] - points[i - 1]).normalized;
		return Vector3.Lerp(points[i - 1], points[i], segment > 0 ? (at - lengths[i - 1]) / segment : 0);
	}
}
