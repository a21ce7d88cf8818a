using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hosts the infinite scrolling alliance list
/// </summary>
public class UIJoinAllianceTab : MonoBehaviour {
    // === GUI Elements ===
    public UIScrollView         scrollView;
    public GameObject           allianceRowPrefab;
    public UIGrid               grid;
    public GameObject           preloader;
    public GameObject           noResultsLabel;

    /// <summary>
    /// Handles subscribing to events and showing the loader
    /// </summary>
    private void OnEnable()
    {
        scrollView.ResetPosition();
        ShowLoader();
        GameManager.UpdateJoinAlliances += InitList;
        GameManager.Instance.GetJoinAlliances();
    }

    /// <summary>
    /// Un-subscribe to events and cleans up the list
    /// </summary>
    private void OnDisable()
    {
        scrollView.ResetPosition();
        GameManager.UpdateJoinAlliances -= InitList;
        ClearList();
    }

    /// <summary>
    /// Processes alliance list
    /// </summary>
    /// <param name="allianceList">Alliance list</param>
    public void InitList(List<Alliance> allianceList)
    {
        if (allianceList.Count == 0)
        {
            ShowNoResults();
        }
        System.Collections.ArrayList allianceArrayList = new System.Collections.ArrayList(allianceList);

        GetComponent<InfiniteListPopulator>().InitTableView(allianceArrayList, null);
    }

    /// <summary>
    /// Clears the alliance list
    /// </summary>
    public void ClearList()
    {
        GetComponent<InfiniteListPopulator>().itemsPool.Clear();
        while (grid.gameObject.transform.childCount > 0)
        {
            NGUITools.Destroy(grid.gameObject.transform.GetChild(0).gameObject);
        }
        ShowLoader();
    }

    /// <summary>
    /// Handles showin loader
    /// </summary>
    public void ShowLoader()
    {
        preloader.SetActive(true);
        noResultsLabel.SetActive(false);
    }

    /// <summary>
    /// Handles showing no results
    /// </summary>
    public void ShowNoResults()
    {
        preloader.SetActive(false);
        noResultsLabel.SetActive(true);
    }
}
