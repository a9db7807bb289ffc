/// <summary>
/// A BezierCurve that can be looped: when Loop is set, the curve ends where it starts.
/// </summary>
public class BezierSpline : BezierCurve {
	private bool loop;

	public bool Loop {
		get { return loop; }
		set {
			loop = value;
			if (value) {
				points[3] = points[0];
			}
		}
	}
}
