/*
 * Spins the object every frame by the given degrees per second on each axis, 140 on Z by default.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float angleXPerSecond;

    public float angleYPerSecond;

    public float angleZPerSecond = 140f;

    private void Update()
    {
        transform.Rotate(angleXPerSecond * Time.deltaTime, angleYPerSecond * Time.deltaTime, angleZPerSecond * Time.deltaTime);
    }
}
