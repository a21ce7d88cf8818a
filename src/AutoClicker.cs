/*
 * Random-tap tester. While enabled, it picks a random active object with a BoxCollider every
 * TimeInterval seconds and sends it an OnClick message. StartSearch skips the tick while
 * LoadingOverlay is active. It searches only the Modals tree while any modal child is active, and
 * otherwise searches MainUI plus CityView. A candidate counts only if one of its MonoBehaviours
 * declares a public instance OnClick. The tap then goes through an NGUI raycast at that object's
 * screen position, so the collider on top gets it.
 */
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

public class AutoClicker : MonoBehaviour
{
	public GameObject MainUI;
	public GameObject CityView;
	public GameObject Modals;
	public GameObject LoadingOverlay;
	public GameObject LastObjectClicked;
	public float TimeInterval = 1f;

	void OnEnable()
	{
		// TimeInterval is read only here; a change takes effect only after the component is
		// disabled and enabled again.
		InvokeRepeating("StartSearch", 0.001f, TimeInterval);
	}

	void OnDisable()
	{
		CancelInvoke("StartSearch");
	}

	private void StartSearch()
	{
		if (SomethingIsLoading()) 
		{ 
			return; 
		}

		List<GameObject> listOfTappableObjects = new List<GameObject>();

		if (ModalIsOn())
		{
			GetListOfTappableObjects(Modals.transform, listOfTappableObjects);
		}
		else
		{
			GetListOfTappableObjects(MainUI.transform, listOfTappableObjects);
			GetListOfTappableObjects(CityView.transform, listOfTappableObjects);
		}

		if (listOfTappableObjects.Count > 0)
		{
			int randomIndex;
			bool isClickable = false;

			// Draws at random, dropping each drawn object without a declared OnClick, until one
			// with a declared OnClick turns up or none are left.
			while (!isClickable)
			{
				randomIndex = Random.Range(0, listOfTappableObjects.Count);
				LastObjectClicked = listOfTappableObjects[randomIndex];

				MonoBehaviour[] listOfScripts = LastObjectClicked.GetComponents<MonoBehaviour>();

				if (listOfScripts != null)
				{
					foreach (MonoBehaviour monoBehaviour in listOfScripts)
					{
						System.Type type = monoBehaviour.GetType();
						if (type == null)
						{
							continue;
						}

						// DeclaredOnly means an OnClick inherited from a base class does not
						// count.
						MethodInfo[] methods = type.GetMethods(BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public);

						foreach (MethodInfo info in methods)
						{
							if (info.Name.Equals("OnClick"))
							{
								isClickable = true;
								break;
							}
						}
					}
				}

				if (!isClickable)
				{
					listOfTappableObjects.RemoveAt(randomIndex);
					if (listOfTappableObjects.Count == 0)
					{
						return;
					}
				}
			}

			GameObject clickedEvent = null;

			// The raycast can hit a different collider, such as an overlapping widget, than the
			// chosen one; LastObjectClicked still records the chosen object.
			if (UICamera.Raycast(Camera.main.WorldToScreenPoint(LastObjectClicked.transform.position)))
			{
				clickedEvent = UICamera.lastHit.collider.gameObject;
				clickedEvent.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void GetListOfTappableObjects(Transform t, List<GameObject> list)
	{
		// Stopping at an inactive object also skips all its descendants, so nothing under an
		// inactive parent is collected.
		if (!t.gameObject.activeSelf)
		{
			return;
		}

		BoxCollider collider = t.gameObject.GetComponent<BoxCollider>();

		if (collider != null)
		{
			list.Add(collider.gameObject);
		}

		if (t.childCount > 0)
		{
			foreach (Transform child in t)
			{
				GetListOfTappableObjects(child, list);
			}
		}
	}

	private bool ModalIsOn()
	{
		// Only direct children of Modals are checked.
		foreach (Transform child in Modals.transform)
		{
			if (child.gameObject.activeSelf)
			{
				return true;
			}
		}

		return false;
	}

	private bool SomethingIsLoading()
	{
		if (LoadingOverlay.gameObject.activeSelf)
		{
			return true;
		}

		return false;
	}
}
