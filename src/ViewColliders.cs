/*
 * Draws the Light Gizmo icon at the object's position in the editor's scene view.
 */
using UnityEngine;

public class ViewColliders : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;

        // Unity looks up the icon file by this name in the Gizmos folder.
        Gizmos.DrawIcon(transform.position, "Light Gizmo.tiff");

    }
}
