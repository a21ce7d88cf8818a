/*
 * Keeps the list of March objects on the map and counts the player's march slots. AddMarch creates
 * a march for a new id or refreshes an existing one when its timestamp changes. Each frame, Update
 * moves active marches and removes finished ones, highlighting their destination tile.
 * CleanMarchesNotInView drops marches whose path misses the visible cell area, and
 * SetSpriteCollidersState toggles clicking for marches near a point. The march-menu button is
 * shown or hidden whenever GameManager raises UpdateMarchMenu.
 */
using SimpleJson;
using System.Collections.Generic;
using UnityEngine;
public class MarchManager : MonoBehaviour
{

    public GameObject marchPrefab;
    public GameObject kingdomContainer;
    /// <summary>
    /// Assigned in Start, so it is still null for code that runs before the first frame.
    /// </summary>
    public static MarchManager Instance;

    private static MarchManager m_Inst;
    private List<March> m_Marches;

    public List<March> Marches
    {
        get { return m_Marches; }
    }
    public int MyActiveMarchesCapacity
    {
        get { return Game.Instance.ActiveMarchesCapacity; }
    }
    /// <summary>
    /// Counts only rallies whose CountsAsMarch flag is set.
    /// </summary>
    public int OffensiveRalliesInvolved
    {
        get
        {
            int count = 0;
            foreach (KeyValuePair<uint, Rally> rally in Game.Instance.Rallies)
            {                
                if (rally.Value.CountsAsMarch)
                {
                    count++;
                }
            }
            return count;
        }
    }
    /// <summary>
    /// No clamping is applied. For example, capacity 5 with 2 marches, 1 gathering, 0
    /// reinforcements and 1 rally leaves 1, and the result can go below zero.
    /// </summary>
    public int NrOfAvailableMarchesLeft
    {
        get 
        {
            int currentActiveMarches = GameManager.Instance.PlayerMarchesInfo.Count + GameManager.Instance.PlayerGatheringsInfo.Count + Game.Instance.ActiveReinforcements.Count + OffensiveRalliesInvolved;
            return MyActiveMarchesCapacity - currentActiveMarches;
        }
    }

    /// <summary>
    /// The list is made in the constructor so it exists before Start or OnEnable run.
    /// </summary>
    public MarchManager()
    {
        m_Marches = new List<March>();
    }

    void Start()
    {
        Instance = this;
    }

    /// <summary>
    /// Subscribes while enabled and unsubscribes in OnDisable, so a disabled manager does not
    /// update the button.
    /// </summary>
    private void OnEnable()
    {
        GameManager.UpdateMarchMenu += CheckMarchMenuButton;
    }

    private void OnDisable()
    {
        GameManager.UpdateMarchMenu -= CheckMarchMenuButton;
    }

    public void CheckMarchMenuButton()
    {
        // Uses the same four counts as NrOfAvailableMarchesLeft. The button is hidden only when
        // all four are zero.
        int totalMarches = GameManager.Instance.PlayerMarchesInfo.Count + GameManager.Instance.PlayerGatheringsInfo.Count + OffensiveRalliesInvolved + Game.Instance.ActiveReinforcements.Count;

        if (totalMarches == 0)
        {
            GameManager.Instance.uiComponents.marchMenuButton.SetActive(false);
        }
        else
        {
            GameManager.Instance.uiComponents.marchMenuButton.SetActive(true);
        }
    }

    public void CleanMarchesNotInView(Vector2[] currentCellRect)
    {
        // The rectangle starts at the first corner and extends by the absolute width and height
        // toward +x and +y.
        Rect newRect = new Rect(
            currentCellRect[0].x,
            currentCellRect[0].y,
            Mathf.Abs(currentCellRect[0].x - currentCellRect[1].x),
            Mathf.Abs(currentCellRect[0].y - currentCellRect[1].y));
        
        for (int i = 0; i < m_Marches.Count; i++)
        {
            March march = m_Marches[i];
            bool isMarchInCurrentCells = false;

            // A march stays if the line between its start and finish cells crosses the rectangle,
            // even when both ends lie outside it.
            if (MathUtils.LineIntesectsRect(CellSubscriptionManager.GridToCell(march.cacheResource.CoordInitMarch), CellSubscriptionManager.GridToCell(march.cacheResource.CoordFinish), newRect))
            {
                isMarchInCurrentCells = true;
            }

            if(!isMarchInCurrentCells)
            {
                RemoveMarch(march);
                // Removing shifts later entries down one place, so the index steps back to avoid
                // skipping the next march.
                i--;
            }
        }
    }

    public void AddMarch(JSONNode dataObjectJson)
    {
        MarchCacheResource marchCacheResource = new MarchCacheResource(dataObjectJson);
        AddMarch(marchCacheResource);
    }

    /// <summary>
    /// Looks up an existing march by MarchID. A new id creates a march from the prefab. A known id
    /// with the same timestamp, or an incoming empty timestamp, is ignored. Otherwise the existing
    /// object is reset with the new data.
    /// </summary>
    private void AddMarch(MarchCacheResource marchCacheResource)
    {
        March march = m_Marches.Find((x) => { return x.cacheResource.MarchID == marchCacheResource.MarchID; });
        if (march == null)
        {
            GameObject marchObj = Instantiate(marchPrefab);
            march = marchObj.GetComponent<March>();
            
            m_Marches.Add(march);
        }
        else if (march.cacheResource.TimeStamp.Equals(marchCacheResource.TimeStamp) || string.IsNullOrEmpty(marchCacheResource.TimeStamp))
        {
            // Data is not newer than the one cached
            return;
        }

        // SetMarch must come before StartMarch, because StartMarch reads the cache resource set
        // here.
        march.SetMarch(kingdomContainer.transform, marchCacheResource);
            march.StartMarch();
        
    }

    /// <summary>
    /// Removes the march from the list and destroys its game object together.
    /// </summary>
    private void RemoveMarch(March march)
    {
        m_Marches.Remove(march);
        NGUITools.Destroy(march.gameObject);
        
    }

    public void ClearMarches()
    {
        
        // Always removes the first entry until the list is empty, which avoids changing a list
        // while looping over it by index.
        while (m_Marches.Count > 0)
        {
            RemoveMarch(m_Marches[0]);
        }
        
    }

    void Update()
    {
        // Inactive marches are those that finished in UpdateMarch. Each is removed and its
        // destination tile, if loaded, is highlighted. The index steps back after each removal.
        for (int i = 0; i < m_Marches.Count; i++)
        {
            March march = m_Marches[i];
            if (march.IsActive)
            {
                march.UpdateMarch(Time.deltaTime);
            }
            else
            {
                
                RemoveMarch(march);
                i--;
                WorldTile worldTile = null;
                if (KingdomGridHandler.Instance != null)
                {
                    worldTile = KingdomGridHandler.Instance.GetWorldTile(march.cacheResource.DestinationCoord);
                }
                if (worldTile != null)
                {
                    worldTile.HighlightTile((int)WorldTile.Highlight.Attack);
                }
             
                
            }
        }
    }

    /// <summary>
    /// Only marches whose moving sprite lies within a screen-sized box centered on
    /// currentWorldPosition get the new collider state. The others keep their current state, and
    /// null entries are skipped.
    /// </summary>
    public void SetSpriteCollidersState(bool isOn, Vector3 currentWorldPosition)
    {
        foreach (March march in m_Marches)
        {
            if (march == null)
            {
                continue;
            }
            
            if (march.animator.transform.localPosition.x > currentWorldPosition.x + GridHelperClass.Instance.ScreenSize.x / 2)
            {
                continue;
            }
            if (march.animator.transform.localPosition.x < currentWorldPosition.x - GridHelperClass.Instance.ScreenSize.x / 2)
            {
                continue;
            }

            if (march.animator.transform.localPosition.y > currentWorldPosition.y + GridHelperClass.Instance.ScreenSize.y / 2)
            {
                continue;
            }
            if (march.animator.transform.localPosition.y < currentWorldPosition.y - GridHelperClass.Instance.ScreenSize.y / 2)
            {
                continue;
            }
            else
            {
                march.SetColliderState(isOn);
            }
        }
    }

}
