/*
 * Lists the player's incoming marches and rebuilds the list when the panel opens or GameManager
 * raises UpdateIncomingMarches. Each rebuild runs as a coroutine spread over end-of-frame waits. A
 * new request stops the one still running, so two rebuilds do not interleave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIWatchtower : MonoBehaviour 
{
	public UIGrid grid;
	public GameObject prefab;
	public UIScrollView scrollview;
	public GameObject noMarches;
	private Coroutine updateRoutine;

    public void Awake()
    {
        // Replaces the scroll view field with the one on the grid's parent, overriding any
        // inspector value.
        scrollview = grid.transform.parent.gameObject.GetComponent<UIScrollView>();
    }

	public void OnEnable()
	{
		GameManager.UpdateIncomingMarches += this.UpdateView;
		UpdateView ();
	}

	public void OnDisable()
	{
		GameManager.UpdateIncomingMarches -= this.UpdateView;
	}

	public void ClearList()
	{
		// Children are collected before being destroyed, so the grid transform is not modified
		// while it is being enumerated.
		List<GameObject> childs = new List<GameObject> ();
		foreach (Transform child in grid.transform) 
		{
			childs.Add(child.gameObject);
		}
		foreach (GameObject child in childs)
		{
			NGUITools.DestroyImmediate(child);
		}
	}

	public void UpdateView()
	{		
		if (updateRoutine != null)
			StopCoroutine (updateRoutine);
		updateRoutine = StartCoroutine (IUpdateView ());
	}

	IEnumerator IUpdateView()
	{
		yield return new WaitForEndOfFrame ();
		ClearList ();
		yield return new WaitForEndOfFrame ();

		foreach (IncomingMarch incomingMarch in GameManager.Instance.PlayerIncomingMarches) 
		{
			var newChild = NGUITools.AddChild (grid.gameObject, prefab);
			var widget = newChild.GetComponent<UIWidget> ();
			// Each row is anchored to the grid's parent on both sides so it stretches to the list
			// width.
			widget.leftAnchor.target = grid.transform.parent;
			widget.leftAnchor.absolute = 0;
			widget.rightAnchor.target = grid.transform.parent;
			widget.rightAnchor.absolute = 0;
			widget.ResetAndUpdateAnchors ();
			var property = newChild.GetComponent<UIIncomingMarchMenuItem> ();
			property.Set (incomingMarch);
		}

		scrollview.ResetPosition ();
		grid.Reposition ();

		yield return new WaitForEndOfFrame ();

		// The empty-state object is shown only when there are no incoming marches.
		if (GameManager.Instance.PlayerIncomingMarches.Count >= 1) {
			NGUITools.SetActive (noMarches, false);
		}
		else
			NGUITools.SetActive(noMarches, true);
	}
}
