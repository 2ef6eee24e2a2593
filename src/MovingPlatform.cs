using UnityEngine;

/// <summary>
/// Ping-pongs between its start position and PointToGo at MovementSpeed units per second.
/// </summary>
public class MovingPlatform : MonoBehaviour
{
	public float MovementSpeed = 1f;

	public Vector3 PointToGo;

	private bool toPoint;

	private float startTime;

	private Vector3 startPoint;

	private void Start()
	{
		startPoint = base.transform.position;
		startTime = Time.time;
	}

	private void Update()
	{
		// An end counts as reached within 1 unit per axis, so the direction flips and the timer
		// restarts slightly before the exact point.
		if (CheckPoints(base.transform.position, PointToGo) && !toPoint)
		{
			toPoint = true;
			startTime = Time.time;
		}
		if (CheckPoints(base.transform.position, startPoint) && toPoint)
		{
			toPoint = false;
			startTime = Time.time;
		}
		if (!toPoint)
		{
			float num = (Time.time - startTime) * MovementSpeed;
			float num2 = Vector3.Distance(startPoint, PointToGo);
			// t is distance travelled over total distance, e.g. speed 2 over a 10-unit path gives
			// t = 1 after 5 s. Lerp clamps t at 1.
			float t = num / num2;
			base.transform.position = Vector3.Lerp(startPoint, PointToGo, t);
		}
		else
		{
			float num3 = (Time.time - startTime) * MovementSpeed;
			float num4 = Vector3.Distance(startPoint, PointToGo);
			float t2 = num3 / num4;
			base.transform.position = Vector3.Lerp(PointToGo, startPoint, t2);
		}
	}

	private bool CheckPoints(Vector3 first, Vector3 second)
	{
		if (Mathf.Abs(first.x - second.x) <= 1f)
		{
			if (Mathf.Abs(first.y - second.y) <= 1f)
			{
				if (Mathf.Abs(first.z - second.z) <= 1f)
				{
					return true;
				}
				return false;
			}
			return false;
		}
		return false;
	}
}
