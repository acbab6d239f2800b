// Part of the Leap stand-in: LeapInput reads the device's finger tips each Update and raises
// PointableFound for a new id, PointableUpdated for each one present and PointableLost for an id
// that has gone.
using System.Collections.Generic;

public static class LeapInput {
	public delegate void PointableHandler(Leap.Pointable p);
	public delegate void PointableLostHandler(int id);

	public static Leap.Controller m_controller = new Leap.Controller();
	public static event PointableHandler PointableFound;
	public static event PointableHandler PointableUpdated;
	public static event PointableLostHandler PointableLost;
	static List<int> known = new List<int>();

	public static void Update() {
		List<int> present = new List<int>();
		foreach (Leap.Pointable p in m_controller.Read()) {
			present.Add(p.Id);
			if (!known.Contains(p.Id)) {
				known.Add(p.Id);
				if (PointableFound != null) {
					PointableFound(p);
				}
			}
			if (PointableUpdated != null) {
				PointableUpdated(p);
			}
		}
		foreach (int id in known.ToArray()) {
			if (!present.Contains(id)) {
				known.Remove(id);
				if (PointableLost != null) {
					PointableLost(id);
				}
			}
		}
	}
}
