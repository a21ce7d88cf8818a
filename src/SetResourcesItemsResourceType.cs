/*
 * When clicked, writes a numeric resource index for the chosen resource type into the shared
 * UIResourcesItemsAmount panel.
 */
using UnityEngine;

public class SetResourcesItemsResourceType : MonoBehaviour 
{
	public enum ResourceType
	{
		None,
		Food,
		Iron,
		Silver,
		Stone,
		Wood
	}

	public ResourceType resourceType;

	public void OnClick()
	{
		UIResourcesItemsAmount uiResourcesItemsAmount = GameManager.Instance.uiScripts.uiResourcesAmount;

		// The stored indices do not follow the enum order; for example Food sets 4 and Stone sets
		// 1, and None leaves selectedResource unchanged.
		switch (resourceType) {
		case ResourceType.Food:
			uiResourcesItemsAmount.selectedResource = 4;
			break;
		case ResourceType.Iron:
			uiResourcesItemsAmount.selectedResource = 3;
			break;
		case ResourceType.Silver:
			uiResourcesItemsAmount.selectedResource = 5;
			break;
		case ResourceType.Stone:
			uiResourcesItemsAmount.selectedResource = 1;
			break;
		case ResourceType.Wood:
			uiResourcesItemsAmount.selectedResource = 2;
			break;
		}
	}
}
