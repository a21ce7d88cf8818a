// Replacement for the NGUI infinite-list add-on (InfiniteListPopulator, InfiniteItemBehavior): keeps the values and does the work without drawing.
// The add-on is the project's own copy (its populator hands each entry to the client's row), so it is built with the client.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a long data list through a small pool of rows: one row (a copy of itemPrefab under table)
/// per data entry, up to poolSize, each told which entry it shows and handed that entry.
/// </summary>
public class InfiniteListPopulator : MonoBehaviour
{
	public Transform itemPrefab;
	public UITable table;
	public int poolSize = 6;
	public List<Transform> itemsPool = new List<Transform>();

	ArrayList mData = new ArrayList();

	/// <summary>Takes the data and lays out one pooled row per entry (sections are not split out).</summary>
	public void InitTableView (ArrayList inDataList, List<int> inSectionsIndices)
	{
		mData = inDataList ?? new ArrayList();
		itemsPool.RemoveAll(t => t == null);
		int count = Mathf.Min(mData.Count, poolSize);
		while (itemsPool.Count < count)
			itemsPool.Add(NGUITools.AddChild(table.gameObject, itemPrefab.gameObject).transform);
		for (int i = 0; i < itemsPool.Count; ++i)
		{
			Transform item = itemsPool[i];
			item.gameObject.SetActive(i < count);
			if (i >= count) continue;
			InfiniteItemBehavior b = item.GetComponent<InfiniteItemBehavior>();
			if (b == null) continue;
			b.listPopulator = this;
			b.itemDataIndex = i;
			b.itemNumber = i;
			PopulateListItemWithIndex(item, i);
		}
		table.Reposition();
	}

	/// <summary>Hands the entry to its row: an alliance to the join list's row.</summary>
	void PopulateListItemWithIndex (Transform item, int dataIndex)
	{
		Alliance alliance = mData[dataIndex] as Alliance;
		UIJoinAllianceItem row = item.GetComponent<UIJoinAllianceItem>();
		if (alliance != null && row != null)
			row.SetAlliance(alliance.Leader, alliance.Name, alliance.Acronym, alliance.ID, alliance.CountryCode, alliance);
	}
}

/// <summary>A pooled row of an infinite list: which entry it shows and where it belongs.</summary>
public class InfiniteItemBehavior : MonoBehaviour
{
	public UIPanel panel;
	public InfiniteListPopulator listPopulator;
	public int itemNumber;
	public int itemDataIndex;
}
