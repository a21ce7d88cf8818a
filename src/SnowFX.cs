/*
 * Shows or hides the snow effect object on enable, following the global snow setting.
 */
using UnityEngine;

public class SnowFX : MonoBehaviour 
{
	public GameObject snowFx;

	private void OnEnable()
	{
		NGUITools.SetActive(snowFx, GameManager.IsSnowFXOn);
	}
}
