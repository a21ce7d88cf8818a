/*
 * Base for handlers that fill an items window. Each handler holds a title label and a WindowData;
 * the subclasses here store their context in InitAndGetTitle, which GetItems then reads to fill
 * DisplayItems. The enable, disable and progress-bar hooks do nothing unless overridden.
 */
using UnityEngine;
using SimpleJson;

public abstract class UIShowItemsHandler
{
    protected UILabel titleLabel;
    public WindowData WindowData { get; protected set; }

    public UIShowItemsHandler(UILabel titleLable)
    {
        WindowData = new WindowData();

        titleLabel = titleLable;
    }

    public virtual void ExecuteOnEnable()
    {
    }

    public virtual void ExecuteOnDisable()
    {
    }

    public virtual void ExecuteOnUpdateProgressBar()
    {
    }

    public abstract void GetItems();

    public abstract string InitAndGetTitle(uint itemsNeeded = 0, Item item = null, string itemType = "");

    public abstract void UpdateItemsStatus(uint goldAmount = 0);
}
