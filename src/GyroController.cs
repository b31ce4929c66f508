/*
 * Turns this object about its local Y axis from single-finger drags; the yaw accumulates and stays
 * after release.
 */
using UnityEngine;

   public class GyroController : MonoBehaviour {
    private const float DRAG_RATE = 0.2f;

    private float dragYawDegrees;

    // Update is called once per frame
    void Update () {
        CheckDrag();

        transform.localRotation = Quaternion.Euler(0.0f, -this.dragYawDegrees, 0.0f);
	}

    private void CheckDrag()
    {
        if (Input.touchCount != 1)
        {
            return;
        }

        var touch = Input.GetTouch(0);
        if (touch.phase != TouchPhase.Moved)
        {
            return;
        }

        // A 100-pixel drag adds 20 degrees, and Update negates it.
        dragYawDegrees += touch.deltaPosition.x * DRAG_RATE;
    }
}
