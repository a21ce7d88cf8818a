/*
 * Only when NGUIFillPanels enables ResizeOnAndroid, fits the camera viewport to its Android safe
 * zone, in screen fractions.
 */
using UnityEngine;

public class NGUIResizeCanvas : MonoBehaviour
{
	[SerializeField]
	protected Camera mCamera;

	private void Start()
	{
		if (mCamera == null) return;
		Rect safeArea = Screen.safeArea;
		Rect rect = new Rect();
		
		if (!NGUIFillPanels.Instance.ResizeOnAndroid) return;
		
		safeArea = NGUIFillPanels.Instance.AndroidSafeZone;
		rect.x = safeArea.x / Screen.width;
		// Treats safeArea.y as counted from the top, since camera rects start at the bottom.
		rect.y = (Screen.height - safeArea.height - safeArea.y) / Screen.height;
		rect.width = safeArea.width / Screen.width;
		rect.height = safeArea.height / Screen.height;
		mCamera.rect = rect;
	}
}
