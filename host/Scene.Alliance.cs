// The start: the alliance windows of the scene.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		// The alliance windows: the members list's rank header rows carry no flag or avatar; the gift rows' grid and
		// the HUD's gifts badge are on; the send-resources window has one selector per resource.
		static void Alliance(GameManager gm)
		{
			gm.uiWindows.sendResources = gm.uiScripts.uiSendResources.GetComponent<UIPanel>();
			UISendResources send = gm.uiScripts.uiSendResources;
			send.resourceSelectors = new System.Collections.Generic.List<UIResourceSelector>();
			foreach (UIResourceSelector.ResourceTypes type in Enum.GetValues(typeof(UIResourceSelector.ResourceTypes)))
			{
				UIResourceSelector resource = Child(send.transform, type.ToString()).AddComponent<UIResourceSelector>();
				resource.resourceType = type;
				resource.slider = Child(resource.transform, "Slider").AddComponent<UISlider>();
				foreach (Component part in new Component[] { resource.slider, resource.slider.thumb, resource.slider.backgroundWidget })
					part.gameObject.AddComponent<BoxCollider>();
				send.resourceSelectors.Add(resource);
			}
			gm.uiScripts.uiAllianceGiftsNotify.gameObject.SetActive(true);
			UIMemberStatsItem header = gm.uiScripts.uiMembersView.headerPrefab.GetComponent<UIMemberStatsItem>();
			header.countryFlag = null;
			header.avatar = null;
			gm.uiScripts.uiAllianceGifts.grid.gameObject.SetActive(true);
		}
	}
}
