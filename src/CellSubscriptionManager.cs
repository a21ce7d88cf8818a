/*
 * Keeps the client subscribed to the block of map cells around the kingdom view, and holds the
 * cached map objects for those cells. Each frame, Update compares the view's grid point with the
 * point of the last subscription. Once the view has drifted more than half a cell,
 * SubscribeAndUnsubscribeFromMap diffs the new cell rectangle against the subscribed list, drops
 * departing cells and their cached resources, and asks GameManager to change the server
 * subscriptions. AddMapCacheResource and UpdateMapCacheResource keep the cache and redraw any
 * visible WorldTile. All state is static, and the unsubscribeOnEnableOrDisable flag makes the next
 * OnEnable or OnDisable tear every subscription down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SimpleJson;
using UnityEngine;

public class CellSubscriptionManager : MonoBehaviour
{
    /// <summary>
    /// Grid point around which the current subscription rectangle was built; Update measures view
    /// drift against it.
    /// </summary>
    public static UnityEngine.Vector2 currentGridRefferencePoint;

    public static CellSubscriptionManager Instance = null;
    /// <summary>
    /// Cell size in grid units, 8 wide and 16 tall, so grid (20, 40) falls in cell (2, 2).
    /// </summary>
    private static Vector2 m_CellSize = new Vector2(8f, 16f);

    /// <summary>
    /// One-shot flag: when set, the next OnEnable or OnDisable drops all subscriptions and then
    /// clears it.
    /// </summary>
    public static bool unsubscribeOnEnableOrDisable = false;

    /// <summary>
    /// AddMapCacheResource keeps at most one entry per grid position in this list.
    /// </summary>
    static List<MapCacheResource> cachedResources = new List<MapCacheResource>();
    static List<Vector2> m_SubscribedCells = new List<Vector2>();

    /// <summary>
    /// Grid extent of the subscription rectangle: the grid helper's buffer plus one cell on each
    /// side. With a buffer of (4, 4) this is (8 + 16, 8 + 32) = (24, 40).
    /// </summary>
    public static Vector2 BufferSize
    {
        get { return 2.0f * GridHelperClass.Instance.GridBufferSize + 2.0f * CellSize; }
    }

    public static Vector2 CellSize
    {
        get { return m_CellSize; }
    }

    private void OnEnable()
    {
        // Only the first enabled instance is registered; later ones leave Instance unchanged.
        if (Instance == null)
            Instance = this;

        if (unsubscribeOnEnableOrDisable)
        {
            // The server call is made while the list still names every subscribed cell; the loop
            // below then empties it.
            GameManager.Instance.UnSubscribeToMapZone(m_SubscribedCells, false);
            // UnsubscribeTo removes every copy of the cell at index 0, so each pass shrinks the
            // list and the loop ends once it is empty.
            while (m_SubscribedCells.Count > 0)
            {
                Vector2 cell = m_SubscribedCells[0];
                UnsubscribeTo(cell);
            }

            // The negated local position of the scroll view is converted to the grid point to
            // subscribe around, and this fresh set is flagged as a first subscription.
            SubscribeAndUnsubscribeFromMap(GridHelperClass.Instance.WorldToGrid(-KingdomGridHandler.Instance.scrollView.transform.localPosition), true);
            unsubscribeOnEnableOrDisable = false;
        }
    }

    private void OnDisable()
    {
        // Nothing is torn down while the game is shutting down.
        if (GameManager.isShuttingDown) { return; }
        if (unsubscribeOnEnableOrDisable)
        {
            // The coroutine is started on GameManager because a coroutine started on this
            // component would stop if its GameObject were deactivated.
            GameManager.Instance.StartCoroutine(DelayMarchCleanup());
            GameManager.Instance.UnSubscribeToMapZone(m_SubscribedCells, true);
            while (m_SubscribedCells.Count > 0)
            {
                Vector2 cell = m_SubscribedCells[0];
                UnsubscribeTo(cell);
            }
            unsubscribeOnEnableOrDisable = false;
        }
    }

    private IEnumerator DelayMarchCleanup()
    {
        // Waits until the end of the current frame before clearing the marches.
        yield return new WaitForEndOfFrame();         
        MarchManager.Instance.ClearMarches();
    }

    static void SubscribeTo(Vector2 cell)
    {
        // There is no duplicate check here; SubscribeAndUnsubscribeFromMap only passes cells that
        // are not already in the list.
        m_SubscribedCells.Add(cell);
    }

    static void UnsubscribeTo(Vector2 cell)
    {
        // Sprites are reset before the cell and its cached resources are dropped.
        KingdomGridHandler.Instance.ResetSpritesFromCellToDefault(cell);

        m_SubscribedCells.RemoveAll(x => x == cell);
        RemoveMapCacheResourceForCell(cell);
    }

    public static MapCacheResource GetMapCachedResourceForGridPosition(Vector2 gridPosition)
    {
        // Returns null when no cached resource sits at that grid position.
        return cachedResources.Find(x => x.GridPosition == gridPosition);
    }

    public static int GetSubscribedCellsCount()
    {
        return m_SubscribedCells.Count;
    }

    public static int GetCellId(Vector2 cell)
    {
        // Builds a row-major id where one row spans every kingdom across the map, measured in
        // cells. With 2 kingdoms of width 64, a row holds 2 * 64 / 8 = 16 cells, so cell (3, 2)
        // gets 2 * 16 + 3 = 35.
        return (int)(cell.y * (KingdomsHandler.KingdomsOnX * (KingdomsHandler.KingdomWidth / m_CellSize.x))) + (int)cell.x;
    }

    public static Vector2 GridToCell(int x, int y)
    {
        return GridToCell(new Vector2(x, y));
    }

    public static Vector2 GridToCell(Vector2 gridPosition)
    {
        // Floors each axis, so negative grid positions map to negative cells. Grid (-1, -1) gives
        // cell (-1, -1), and grid (15, 31) gives (1, 1).
        return new Vector2(Mathf.FloorToInt(gridPosition.x / CellSize.x), Mathf.FloorToInt(gridPosition.y / CellSize.y));
    }

    /// <summary>
    /// Returns two cells: index 0 has the smallest x and largest y, and index 1 the largest x and
    /// smallest y. With BufferSize (24, 40) and grid point (100, 200), the corners are (88, 220)
    /// and (112, 180), giving cells (11, 13) and (14, 11).
    /// </summary>
    public static Vector2[] RectForSubscriptionCells(Vector2 gridPoint)
    {
        // Calculate the map grid for subscription (we have to add buffer grids at front so the map\
        // each cell will have enough data to be displayed at any time
        Vector2 topLeft = new Vector2((int)gridPoint.x - BufferSize.x / 2, (int)gridPoint.y + BufferSize.y / 2);
        Vector2 buttomRight = new Vector2((int)gridPoint.x + BufferSize.x / 2, (int)gridPoint.y - BufferSize.y / 2);

        // Get the cell coordinates between which we want to be subscribed
        Vector2 subscribeFromCell = GridToCell(topLeft); //UpperLeft
        Vector2 subscribeToCell = GridToCell(buttomRight); //LowerRight

        Vector2[] cellSubscribeRect = new Vector2[2] { subscribeFromCell, subscribeToCell };

        return cellSubscribeRect;
    }

    public static void UpdateTile(WorldTile tile, MapCacheResource mapCachedResource)
    {
        // Effects are switched off first so a tile that no longer holds a wonder or landmark loses
        // them. A resource matching none of the branches below gets only that reset.
        tile.SetWonderFXOff();
        tile.SetLandmarkFXOff();

        if (mapCachedResource is CastleCacheResource)
            tile.SetCastleResource((CastleCacheResource)mapCachedResource);
        else if (mapCachedResource is GatherPointCacheResource)
            tile.SetGatherPointResource((GatherPointCacheResource)mapCachedResource);
        else if (mapCachedResource is GatheringCacheResource)
            tile.SetGatheringResource((GatheringCacheResource)mapCachedResource);
        else if (mapCachedResource is MonsterCacheResource)
            tile.SetMonsterResource((MonsterCacheResource)mapCachedResource);      
        else if (mapCachedResource is WonderCacheResource)
			tile.SetWonderResource ((WonderCacheResource)mapCachedResource);
    }

    public static void AddMapCacheResource(MapCacheResource mcr)
    {
        try
        {
            // Any older entry at the same grid position is replaced, keeping one resource per
            // position.
            cachedResources.RemoveAll(x => x.GridPosition == mcr.GridPosition);
            cachedResources.Add(mcr);

            WorldTile tile = null;
            // The tile is redrawn only when a grid handler exists and has a tile at that position.
            if (KingdomGridHandler.Instance != null)
                tile = KingdomGridHandler.Instance.GetWorldTile(mcr.GridPosition);
            if (tile != null)
                UpdateTile(tile, mcr);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("catched error ---------------- Add Map Cache Resources; error " + e.ToString());
            // Logs the message of the exception and then of each inner exception in turn.
            while (e != null)
            {
                UnityEngine.Debug.Log(e.Message);
                e = e.InnerException;
            }
        }
    }

    public static bool UpdateMapCacheResource(JSONNode details, Type receivedType)
    {
        int x = -1, y = -1;
        object ob = null;
        bool ret = false;

        // Both coordinates are needed; a missing y is forced to null so the guard below rejects
        // the message.
        if (details.TryGetValue("x", out ob))
        {
            x = ConvertJson.ToInt32(ob);
            if (details.TryGetValue("y", out ob))
                y = ConvertJson.ToInt32(ob);
            else
                ob = null;
        }

        if (ob == null)
        {
            return ret;
        }

        Vector2 gridPosition = new Vector2((float)x, (float)y);

        MapCacheResource mcr = cachedResources.FirstOrDefault(c => c.GridPosition == gridPosition);

        // Only an existing entry whose runtime type is exactly receivedType is updated. An absent
        // entry, a different type or a thrown exception all give false, and nothing is added to
        // the cache here.
        if (mcr != null && mcr.GetType() == receivedType)
        {
            try
            {
                mcr.UpdateCacheResource(details);
                WorldTile tile = null;
                if (KingdomGridHandler.Instance != null)
                    tile = KingdomGridHandler.Instance.GetWorldTile(gridPosition);
                if (tile != null)
                    UpdateTile(tile, mcr);

                return true;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("catched error ---------------- Update Map Cache Resources; error " + e.ToString());
                while (e != null)
                {
                    UnityEngine.Debug.Log(e.Message);
                    e = e.InnerException;
                }
            }
        }

        return false;
    }

    public static void RemoveMapCacheResourceForCell(Vector2 cell)
    {
        cachedResources.RemoveAll(x => x.Cell == cell);
    }

    public static void RemoveMapCacheResourceFromGridPosition(Vector2 gridPosition)
    {
        cachedResources.RemoveAll(x => x.GridPosition == gridPosition);
    }

    public static void SubscribeAndUnsubscribeFromMap(Vector2 gridPosition, bool isFirstSubscribe = false)
    {
        // Stored first so Update measures drift from this point even when no cell changes.
        currentGridRefferencePoint = gridPosition;

        // Get the cell rect so that we can subscribe and unsubscribe based on it
        Vector2[] cellSubscribeRect = RectForSubscriptionCells(gridPosition);

        // Construct lists of cells that we want to be Subscribed to and Unsubscribed from
        List<Vector2> toUnsubscribelist = new List<Vector2>();
        List<Vector2> toSubscribelist = new List<Vector2>();

        // Unsubscribe from cells which are not in the new rect
        for (int i = 0; i < m_SubscribedCells.Count; i++)
        {
            Vector2 cell = m_SubscribedCells[i];

            // A cell is kept only while x lies between the two corner x values and y lies between
            // corner 1's y and corner 0's y, all bounds inclusive.
            if (cell.x < cellSubscribeRect[0].x || cell.x > cellSubscribeRect[1].x ||
                cell.y > cellSubscribeRect[0].y || cell.y < cellSubscribeRect[1].y)
            {
                toUnsubscribelist.Add(cell);
            }
        }

        // Subscribe to cells which are currently not there in the subscribed list
        for (int i = (int)cellSubscribeRect[0].x; i <= (int)cellSubscribeRect[1].x; i++)
        {
            for (int j = (int)cellSubscribeRect[1].y; j <= (int)cellSubscribeRect[0].y; j++)
            {
                Vector2 cell = new Vector2(i, j);

                if (!m_SubscribedCells.Contains(cell))
                {
                    toSubscribelist.Add(cell);
                }

            }
        }

        // Handle the server message send/receive
        if (toUnsubscribelist.Count > 0)
        {
            for (int i = 0; i < toUnsubscribelist.Count; i++)
            {
                // Local state, sprites and cached resources are dropped before the server is told.
                UnsubscribeTo(toUnsubscribelist[i]);
            }

            GameManager.Instance.UnSubscribeToMapZone(toUnsubscribelist, false);
        }

        if (toSubscribelist.Count > 0)
        {
            for (int i = 0; i < toSubscribelist.Count; i++)
            {
                SubscribeTo(toSubscribelist[i]);
            }

            // A single server request covers all newly added cells.
            GameManager.Instance.SubscribeToMapZone(toSubscribelist, isFirstSubscribe);
        }
    }



    void Update()
    {
        Vector2 currentRect = KingdomGridHandler.Instance.currentGridRefferencePoint;
        Vector2 bufferSize = GridHelperClass.Instance.GridBufferSize;
        Vector2 subscribedRect = currentGridRefferencePoint;

        Vector2 newBufferSize = BufferSize;
        // Compares the view edge (current point ± grid buffer ± half a cell) with the subscribed
        // edge (subscribed point ± grid buffer ± one cell). This fires once the view point is more
        // than half a cell from the subscribed point on either axis: over 4 grid units in x or 8
        // in y.
        if (currentRect.x + bufferSize.x + CellSize.x / 2 > subscribedRect.x + newBufferSize.x / 2 ||
            currentRect.x - bufferSize.x - CellSize.x / 2 < subscribedRect.x - newBufferSize.x / 2 ||
            currentRect.y + bufferSize.y + CellSize.y / 2 > subscribedRect.y + newBufferSize.y / 2 ||
            currentRect.y - bufferSize.y - CellSize.y / 2 < subscribedRect.y - newBufferSize.y / 2)
        {
            // Resubscribes around the scroll view's current grid point, then drops marches outside
            // the rectangle for that same point.
            SubscribeAndUnsubscribeFromMap(GridHelperClass.Instance.WorldToGrid(-KingdomGridHandler.Instance.scrollView.transform.localPosition));
            MarchManager.Instance.CleanMarchesNotInView(RectForSubscriptionCells(GridHelperClass.Instance.WorldToGrid(-KingdomGridHandler.Instance.scrollView.transform.localPosition)));
        }
    }

}
