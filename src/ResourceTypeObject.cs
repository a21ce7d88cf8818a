/*
 * Tags a scene object with the resource item type it represents.
 */
using UnityEngine;

public class ResourceTypeObject : MonoBehaviour 
{
	public  UIResourceItemsTabContent.ItemType ResourceType;
}
