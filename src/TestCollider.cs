/*
 * Logs the clicked object's name, passing the object as context so the console entry selects it.
 */
using UnityEngine;

public class TestCollider : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Logs the same message as OnClick.
    /// </summary>
    void TestClick()
    {
        Debug.Log("Hit the collider: " + gameObject.name, gameObject);
    }

    void OnClick()
    {
        Debug.Log("Hit the collider: " + gameObject.name, gameObject);
    }
}
