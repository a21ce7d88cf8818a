// The start: the rally, reinforcement and wonder windows of the scene.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		// The wonder's title windows are the panels of their scripts.
		static void Rally(GameManager gm)
		{
			gm.uiWindows.uiWonderView.GetComponent<UIWonder>();
			gm.uiWindows.uiWonderAssignTitlesView.GetComponent<UIWonderAssignTitles>();
		}
	}
}
