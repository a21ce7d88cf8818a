/*
 * Adds a DummyListItem placeholder for each widget child of this container, so each real item is
 * shown or hidden to follow its placeholder's visibility. On enable it checks every 0.1 seconds
 * until the container has a child. It then waits a frame, collects the children that carry a
 * UIWidget, waits again and adds one dummy prefab instance for each of them.
 * ClearExistingCachedObjects destroys the dummies and reactivates every child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ContainerLoadOptimizer : MonoBehaviour {
    public GameObject dummyPrefabItem;
    private List<UIWidget> listOfNGUIElements;

    void Awake() {
        if (dummyPrefabItem == null) {
            dummyPrefabItem = Resources.Load("UI/Grids/Dummy List Item") as GameObject;
        }
    }

    void OnEnable() {
        GenerateCachedObjects();
    }

    public void GenerateCachedObjects() {
        // Cancels first, so repeated calls never run several checking loops at once.
        CancelInvoke("CheckIfContainerHasChildren");
        InvokeRepeating("CheckIfContainerHasChildren", 0.001f, 0.1f);
    }

    private void CheckIfContainerHasChildren() {
        // Checking stops at the first child seen; children added after the following end-of-frame
        // wait are not collected.
        if (transform.childCount > 0) {
            CancelInvoke("CheckIfContainerHasChildren");
            StartCoroutine(ICollectContainerObjects());
        }
    }

    public void ClearExistingCachedObjects() {
        DummyListItem[] dummyItemList;

        // Queries again after each destroy, inactive dummies included, until none remain under
        // this container.
        while ((dummyItemList = gameObject.transform.GetComponentsInChildren<DummyListItem>(true)).Length > 0) {
            NGUITools.Destroy(dummyItemList[0].gameObject);
        }

        // Reactivates every child, because the dummies may have hidden their real objects while
        // those were out of range.
        foreach (Transform child in gameObject.transform) {
            child.gameObject.SetActive(true);
        }
    }

    private IEnumerator ICollectContainerObjects() {
        yield return new WaitForEndOfFrame();

        Debug.Log("no of childs in transform " + transform.childCount);

        listOfNGUIElements = new List<UIWidget>();

        foreach (Transform child in transform) {
            UIWidget widget = child.GetComponent<UIWidget>();

            if (widget != null) {
                listOfNGUIElements.Add(widget);
            }
        }

        yield return new WaitForEndOfFrame();

        if (dummyPrefabItem != null) {
            foreach (UIWidget child in listOfNGUIElements) {
                if (child != null) {
                    // Dummies become further children of this container after the list was built,
                    // so they are never collected themselves.
                    GameObject cached = NGUITools.AddChild(gameObject, dummyPrefabItem);
                    DummyListItem cachedRef = cached.GetComponent<DummyListItem>();
                    cachedRef.SetRealObject(child.gameObject);
                }
            }
        }

        if (listOfNGUIElements.Count > 0) {
            Debug.Log("Found " + listOfNGUIElements.Count + " NGUI elements. Starting caching..");
        }
        else {
            Debug.Log("NO NGUI ELEMENTS -- Won't optimize container");
        }
    }
}
