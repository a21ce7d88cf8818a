/*
 * Left click zooms the orthographic camera onto the clicked collider's bounds, and R restores the
 * view saved at Start.
 */
using UnityEngine;

public class ZoomCameraTest : MonoBehaviour {

    Vector3 defaultCenter;
    float defaultHeight;

    // Use this for initialization
    void Start () {
        defaultCenter = GetComponent<Camera>().transform.position;
        // Orthographic size is half the visible height, so doubling it stores the full height.
        defaultHeight = 2f * GetComponent<Camera>().orthographicSize;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            var target = GetTarget();
            // If the bounds have centre (10, 5) and height 4, the camera moves to (10, 5) with
            // size 2, and the collider fills the screen height.
            if (target != null) OrthoZoom(target.bounds.center, target.bounds.size.y);
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            OrthoZoom(defaultCenter, defaultHeight);
        }
    }

    void OrthoZoom(Vector2 center, float regionHeight)
    {
        // The saved z keeps the camera at its original depth.
        GetComponent<Camera>().transform.position = new Vector3(center.x, center.y, defaultCenter.z);
        GetComponent<Camera>().orthographicSize = regionHeight / 2f;
    }

    Collider GetTarget()
    {
        RaycastHit hit;
        Ray screenRay = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        // On a miss, hit.collider is null, so Update skips the zoom.
        Physics.Raycast(screenRay, out hit);
        return hit.collider;
    }
}
