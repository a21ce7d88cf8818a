/*
 * Sets the static inZoom flag each frame while exactly two touches are down, and clears it
 * otherwise.
 */
using UnityEngine;

public class CameraZoomPinch : MonoBehaviour {

    //Class to prevent the detaching of grid during pinch camera zoom
    public static bool inZoom = false;

    void OnEnable() {
        inZoom = false;
    }

    void Update() {

        if ( Input.touchCount == 2) {
            inZoom = true;
        } 
        else {
            inZoom = false;
        }

  
    }

}
