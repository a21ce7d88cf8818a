/*
 * Runs the detail window for one store pack. SetProduct must be called before the window is
 * enabled. OnEnable can then fill in the pack name, add one row per offered item, and start a
 * once-a-second check that shows the buy button only while the product is available. OnDisable
 * restores the store title and the content panel's top anchor, stops the check, clears the product
 * and destroys the rows.
 */
using UnityEngine;

using System.Collections.Generic;


public class UIIAPDetails : MonoBehaviour {

	IAPStoreProduct selectedProduct;
	public GameObject rowPrefab;
	public UIGrid grid;
	public UILabel priceLabel;
	public GameObject buyButton;
	public UILabel packName;


	public void SetProduct(IAPStoreProduct sp)
	{
		selectedProduct = sp;
		priceLabel.text = sp.Price;
	}

	void UpdateTimer()
	{
		if (!selectedProduct.IsAvailable)
		{
			buyButton.SetActive(false);
		}
		else
		{
			buyButton.SetActive(true);
		}
	}


	void Clear()
	{
		// Children are collected first, so the grid's transform is not changed while it is being
		// enumerated.
		List<GameObject> destroyList = new List<GameObject>();
	
		foreach (Transform child in grid.transform)
		{
			destroyList.Add(child.gameObject);
		}
		
		foreach (GameObject child in destroyList)
		{
            GameObject.DestroyImmediate(child);

		}
	}

	public void BuyProduct()
	{
		GameManager.Instance.BuyPackage(selectedProduct);
	}

	public void OnEnable()
	{
        // Sets the store content panel's top anchor to 1 while this window is open. OnDisable puts
        // it back to 0.
        GameManager.Instance.uiScripts.store.contentPanel.topAnchor.relative = 1;
        GameManager.Instance.uiScripts.store.contentPanel.topAnchor.absolute = 1;

		if (selectedProduct != null)
		{
			GameManager.Instance.LogEnterMoreDetailsStorePack(selectedProduct.ProductBackEndId);

			packName.text = selectedProduct.PackName;
			// Starts the availability check almost at once, then repeats it every second until
			// OnDisable.
			InvokeRepeating("UpdateTimer",0.001f, 1f);

			foreach(StoreProductDisplay display in selectedProduct.ProductOffering)
			{
				GameObject temp = NGUITools.AddChild(grid.gameObject, rowPrefab);
				UIWidget rowWidget = temp.GetComponent<UIWidget>();
				if (rowWidget != null)
				{
					// Each row stretches to the grid's parent with a 15-unit inset on each side.
					rowWidget.leftAnchor.target = grid.transform.parent.transform;
					rowWidget.leftAnchor.absolute = 15;
					rowWidget.rightAnchor.target = grid.transform.parent.transform;
					rowWidget.rightAnchor.absolute = -15;
					rowWidget.ResetAndUpdateAnchors();
					
					// The row prefab must have children named Name, Value and Icon. Value reads as
					// the amount followed by " x".
					rowWidget.transform.Find("Name").GetComponent<UILabel>().text = display.displayText;
					rowWidget.transform.Find("Value").GetComponent<UILabel>().text = display.displayAmount + " x";
					rowWidget.transform.Find("Icon").GetComponent<UISprite>().spriteName = display.displayIcon;
				}
			}

			grid.Reposition();
		}
	}

    // going out of this window, restore all
    public void OnDisable()
    {
        GameManager.Instance.uiScripts.store.title.text = GameManager.Instance.uiScripts.store.products.currentWindowTitle;

		CancelInvoke("UpdateTimer");
		selectedProduct = null;
		// Rows are destroyed immediately, so the next OnEnable builds on an empty grid.
		Clear();

        GameManager.Instance.uiScripts.store.contentPanel.topAnchor.relative = 0;
        GameManager.Instance.uiScripts.store.contentPanel.topAnchor.absolute = 0;
	}
	

}
