/*
 * On start, puts this particle system's renderer at sorting order 3100.
 */
using UnityEngine;

public class ParticleSystemSortingOrderCity : MonoBehaviour {

	void Start () {
		var rend =  GetComponent<ParticleSystem>().GetComponent<Renderer>();
		rend.sortingOrder = 3100;
	}
}
