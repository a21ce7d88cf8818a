/*
 * Declares empty Start and Update methods, so it does nothing at runtime.
 */
using UnityEngine;

public class UILeaderboard : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
