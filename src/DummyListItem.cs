/*
 * Placeholder list item with the size and position of one real item. After SetRealObject it checks
 * its own world corners at the end of every frame and activates or deactivates the real object to
 * match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DummyListItem : MonoBehaviour {
    //this is a fake container used for optimization of list items as the resource usage on mobiles can
    //be equal to a large quantity of objects being rendered

    public GameObject realGameObject;
    public UIWidget selfWidget;

    public void SetRealObject(GameObject realGameObj) {
        realGameObject = realGameObj;

        // Size and local position are copied once only; later moves or resizes of the real object
        // are not followed.
        UIWidget realwidget = realGameObject.GetComponent<UIWidget>();
        selfWidget.width = realwidget.width;
        selfWidget.height = realwidget.height;

        transform.localPosition = realGameObject.transform.localPosition;

        StartCoroutine(UpdateVisibilityStatus());
    }

    private IEnumerator UpdateVisibilityStatus() {
        // Loops for as long as this object lives; Unity stops the coroutine when the object is
        // destroyed or deactivated.
        while (true) {
            yield return new WaitForEndOfFrame();

            Vector3[] corners = selfWidget.worldCorners;
            bool inBounds = false;

            foreach (Vector3 corner in corners) {
                // The widget counts as visible when any corner's world Y lies strictly between -1
                // and 1.
                if (Mathf.Abs(corner.y) < 1f) {
                    inBounds = true;
                }
            }

            //if corner container is bigger than screen dimensions

            if (!inBounds) {
                // Corners 0 and 2 are opposite corners in NGUI's worldCorners order, so this
                // catches a widget that covers the whole -1..1 band, in either direction, with no
                // corner inside it.
                if (((corners[0].y >= 1f) && (corners[2].y <= -1f)) || ((corners[2].y >= 1f) && (corners[0].y <= -1f))) {
                    inBounds = true;
                }
            }

            if (realGameObject != null) {
                // SetActive is called only when the state has to change.
                if (!inBounds && realGameObject.activeSelf) {
                    realGameObject.SetActive(false);
                }
                else if (inBounds && !realGameObject.activeSelf) {
                    realGameObject.SetActive(true);
                }
            }
        }
    }
}
