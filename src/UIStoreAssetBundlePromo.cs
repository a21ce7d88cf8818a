/*
 * MonoBehaviour whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class UIStoreAssetBundlePromo : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
