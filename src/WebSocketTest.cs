/*
 * A MonoBehaviour whose Start and Update contain no statements.
 */
using UnityEngine;

public class WebSocketTest : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
