/*
 * Keeps an address passed to SetWindowLocationHref in a static string that all instances share.
 */
using UnityEngine;

public class FBcanvas : MonoBehaviour
{
	public static string windowLocationHref = string.Empty;

	public FBcanvas()
	{
	}

	public void SetWindowLocationHref(string href)
	{
		FBcanvas.windowLocationHref = href;
	}

	private void Awake()
	{
	}
}
