/*
 * Moves the object back and forth between its starting position and PointToGo at MovementSpeed
 * units per second, restarting the timer at each end.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
	public float MovementSpeed = 1f;

	public Vector3 PointToGo;

	/// <summary>
	/// False while heading to PointToGo, true while heading back.
	/// </summary>
	private bool toPoint;

	private float startTime;

	private Vector3 startPoint;

	private void Start()
	{
		startPoint = transform.position;
		startTime = Time.time;
	}

	private void Update()
	{
		if (CheckPoints(transform.position, PointToGo) && !toPoint)
		{
			toPoint = true;
			startTime = Time.time;
		}
		if (CheckPoints(transform.position, startPoint) && toPoint)
		{
			toPoint = false;
			startTime = Time.time;
		}
		if (!toPoint)
		{
			float distanceCovered = (Time.time - startTime) * MovementSpeed;
			float pathLength = Vector3.Distance(startPoint, PointToGo);
			// The fraction of the leg done: speed 2 on a 10-unit path gives t 0.2 per second, so
			// each leg takes 5 seconds, and Lerp clamps t at 1.
			float t = distanceCovered / pathLength;
			transform.position = Vector3.Lerp(startPoint, PointToGo, t);
		}
		else
		{
			float distanceCovered = (Time.time - startTime) * MovementSpeed;
			float pathLength = Vector3.Distance(startPoint, PointToGo);
			float t = distanceCovered / pathLength;
			transform.position = Vector3.Lerp(PointToGo, startPoint, t);
		}
	}

	private bool CheckPoints(Vector3 first, Vector3 second)
	{
		// An end counts as reached within 1 unit on every axis, so each leg turns around slightly
		// before the exact point.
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
