/*
 * A component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class StartUp : MonoBehaviour {

    void Start()
    {
    }

	void Update () {
	
	}
}
