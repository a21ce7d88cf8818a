/*
 * Keeps a pool of map tiles laid out in a checkerboard around a grid reference point and refills
 * the area whenever the scrolled view leaves the current bounds. Each frame Update turns the
 * negated scroll-view position into a grid point. When that point falls outside the bounds,
 * UpdateKingdomMap recycles tiles outside the buffer rectangle, marks the cells still covered in a
 * shared occupancy array, and fills each free cell from a reuse list or an object pool.
 * UpdateBoarders then moves the kingdom border sprites. Touch queries briefly enable colliders of
 * on-screen tiles and marches, raycast, and disable them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;


/// <summary>
/// Handles the logic for displaying the grid and updating the grid whe the reference point is outside the grids bounds
/// </summary>
public class KingdomGridHandler : MonoBehaviour
{
    #region Public Fields

    public GameObject WorldTilePrefab;
    public GameObject scrollView;
    public UISprite boarderOnXSprite;
    public UISprite boarderOnYSprite;
    public Camera KingdomCamera;

	[HideInInspector] 
	public Vector2 currentGridRefferencePoint;

    #endregion

    #region Private Fields

    /// <summary>
    /// Grid coordinates of the border lines last applied; -1 means none yet, and the sprites move
    /// only when a new value differs.
    /// </summary>
    private int boarderOnX = -1;
    private int boarderOnY = -1;
	
    /// <summary>
    /// Static, so these collections are shared by every instance and survive disable and enable;
    /// Init builds them only while Instance is null.
    /// </summary>
    private static List<WorldTile> m_ListOfDisplayedTerrainTiles = null;
    /// <summary>
    /// Tiles pushed out of the buffer wait here and are repositioned by SetupOrReuseTile before any
    /// new pooled tile is spawned; they stay spawned as children.
    /// </summary>
    private static List<WorldTile> m_ListOfReusableTerrainTiles;
    /// <summary>
    /// Occupancy of the buffer rectangle, indexed as [x - topLeft.x][topLeft.y - y], so index 0 is
    /// the left column and the top row.
    /// </summary>
    private static bool[][] m_TilesPlacement;
    /// <summary>
    /// Upper-left cell of the buffer rectangle; it must be set before GetReusableSprites and the
    /// occupancy lookups in UpdateKingdomMap.
    /// </summary>
    private Vector2 m_TilePlacementTopLeftCorner;
    public static KingdomGridHandler Instance;
    /// <summary>
    /// When set, the next OnEnable rebuilds the map around the user's position and clears the flag.
    /// </summary>
    public static bool refreshOnEnable = false;
    #endregion

    /// <summary>
    /// Init variables for this class
    /// </summary>
    private void Init()
    {
        Instance = this;

        GridHelperClass gsi = GridHelperClass.Instance;
        // The +1 per dimension is needed because UpdateKingdomMap walks both edges inclusively: 20
        // columns span offsets -10..10, which is 21 indices.
        m_TilesPlacement = new bool[((int) gsi.GridBufferSize.x) + 1][];
        for (int i = 0; i < m_TilesPlacement.Length; i++)
        {
            m_TilesPlacement[i] = new bool[((int) gsi.GridBufferSize.y) + 1];
        }
        // Placeholder only; OnEnable overwrites it with the user's position or zero.
        currentGridRefferencePoint = new Vector2(899, 600);

        // Only a starting capacity, e.g. 10*8+1=81 for a (20, 16) buffer; the list grows past it
        // as tiles are added.
        m_ListOfDisplayedTerrainTiles =
            new List<WorldTile>((int) (gsi.GridBufferSize.x / 2) * (int) (gsi.GridBufferSize.y / 2) + 1);
        m_ListOfReusableTerrainTiles = new List<WorldTile>();
    }

    /// <summary>
    /// When component is enabled force an update on the reference point and update the kingdom view according the
    /// the new grid reference point
    /// </summary>
    private void OnEnable()
    {
        // The first enable of any instance builds the shared state; later enables reuse it.
        if (Instance == null) Init();
        
        for (int i = 0; i < m_TilesPlacement.Length; i++)
        {
            for (int j = 0; j < m_TilesPlacement[i].Length; j++)
            {
                m_TilesPlacement[i][j] = false;
            }
        }
        if (Game.Instance != null && Game.Instance.User != null)
        {
            currentGridRefferencePoint = new Vector2(Game.Instance.User.X, Game.Instance.User.Y);
        }
        else
        {
            // Falls back to the grid origin when there is no game or user yet.
            currentGridRefferencePoint = Vector2.zero;
        }
        if (KingdomGridHandler.refreshOnEnable)
        {
            // UpdateKingdomMap must come before UpdateBoarders, which subtracts from the reference
            // point that UpdateKingdomMap stores; CenterGridPosition moves the view so its centre
            // maps back to that same point.
            UpdateKingdomMap(currentGridRefferencePoint, false);
            CenterGridPosition(currentGridRefferencePoint);
            UpdateBoarders(currentGridRefferencePoint);
            KingdomGridHandler.refreshOnEnable = false;
        }

    }

    /// <summary>
    /// Splits displayed tiles by the buffer rectangle in grid coordinates: tiles outside move to
    /// the reuse list, tiles inside mark their cell as taken. The caller must already have stored
    /// leftTopCorner in m_TilePlacementTopLeftCorner, which the marking uses.
    /// </summary>
    public void GetReusableSprites(Vector2 newGridPosition, Vector3 leftTopCorner, Vector3 rightBottomCorner)
    {
        for (int i = 0; i < m_TilesPlacement.Length; i++)
        {
            for (int j = 0; j < m_TilesPlacement[i].Length; j++)
            {
                m_TilesPlacement[i][j] = false;
            }
        }
        for (int i = 0; i < m_ListOfDisplayedTerrainTiles.Count; i++)
        {
            WorldTile displaySprite = m_ListOfDisplayedTerrainTiles[i];
            Vector2 tileGridPosition = displaySprite.GetGridPosition();
            if ((tileGridPosition.x > rightBottomCorner.x) || (tileGridPosition.x < leftTopCorner.x) ||
                (tileGridPosition.y > leftTopCorner.y) || (tileGridPosition.y < rightBottomCorner.y))
            {
                m_ListOfReusableTerrainTiles.Add(displaySprite);
                // Decrementing i makes the loop revisit this index, which now holds the tile that
                // followed the removed one.
                m_ListOfDisplayedTerrainTiles.RemoveAt(i--);
                continue;
            }

            // E.g. with corner (-10, 8), a tile at (-7, 5) marks [3][3].
            m_TilesPlacement[(int) (-m_TilePlacementTopLeftCorner.x + tileGridPosition.x)][
                (int) (m_TilePlacementTopLeftCorner.y - tileGridPosition.y)] = true;
        }
    }

    /// <summary>
    /// Reform the sprites around the new grid position
    /// </summary>
    /// <param name="gridPosition"></param>
    public void CenterGridPosition(Vector2 gridPosition)
    {
        // The view moves opposite to the cell's position so that cell sits at the scroll view's
        // origin; Update later negates the local position to get the view centre back. The casts
        // truncate toward zero.
        Vector3 newPosition = GridHelperClass.Instance.GridToWorld((int) gridPosition.x, (int) gridPosition.y);
        
        if (scrollView != null)
        {
            scrollView.transform.localPosition = (-1) * newPosition;
        }
    }

    public void CenterGridPosition(int displayX, int displayY, int displayK)
    {
        // Same as the other overload, but it first converts display kingdom coordinates through
        // the kingdom handler.
        Vector2 gridPosition = Game.Instance.Kingdoms.GetGridPosition(displayX, displayY, displayK);
        Vector3 newPosition = GridHelperClass.Instance.GridToWorld(gridPosition);
        
        if (scrollView != null)
        {
            scrollView.transform.localPosition = (-1) * newPosition;
        }
    }

    /// <summary>
    /// Maybe update parts of the sprites in the grid (wight reformation) depending on the bounds from where the
    /// gridPosition is
    /// </summary>
    /// <param name="gridPosition"></param>
    public void UpdateKingdomMap(Vector2 gridPosition, bool isUpdate = true)
    {
        int count = 0;
        // The negation happens before the division, which truncates toward zero: 21 columns give
        // -10..+10 around the point, so the span never exceeds the occupancy array.
        Vector3 upperLeftBoundPosition = new Vector2(
            -(int) GridHelperClass.Instance.GridBufferSize.x / 2 + (int) gridPosition.x,
            +(int) GridHelperClass.Instance.GridBufferSize.y / 2 + (int) gridPosition.y);

        Vector3 bottomRightBoundPosition = new Vector2(
            +(int) GridHelperClass.Instance.GridBufferSize.x / 2 + (int) gridPosition.x,
            -(int) GridHelperClass.Instance.GridBufferSize.y / 2 + (int) gridPosition.y);

        // Stored before GetReusableSprites, which indexes occupancy by it.
        m_TilePlacementTopLeftCorner = upperLeftBoundPosition;
        GetReusableSprites(gridPosition, upperLeftBoundPosition, bottomRightBoundPosition);

        Vector2 gridSize = GridHelperClass.Instance.GridBufferSize;
        for (int y = -(int) gridSize.y / 2 + (int) gridPosition.y; y <= (int) gridSize.y / 2 + (int) gridPosition.y; y++)
        {
            // C# % keeps the sign, so -3 % 2 is -1 and negative odd rows are still treated as odd.
            bool isGridEven = y % 2 == 0;

            // Calculate starting x
            int startingX = -(int) gridSize.x / 2 + (int) gridPosition.x;
            bool isEven = startingX % 2 == 0;

            // Shifts the first column so x and y share parity, which gives a checkerboard: for row
            // 3 and startingX -10 the row uses -9, -7, and so on. The shift stays inside the array
            // because the last column is also bounded by the inclusive edge.
            if (isGridEven)
            {
                if (!isEven)
                {
                    startingX++;
                }
            }
            else
            {
                if (isEven)
                {
                    startingX++;
                }
            }

            for (int x = startingX; x <= (int) gridSize.x / 2 + (int) gridPosition.x; x += 2)
            {
                // Cells still covered by a kept tile are skipped, so only newly exposed cells
                // receive a tile.
                if (m_TilesPlacement[(int) (-m_TilePlacementTopLeftCorner.x + x)][
                        (int) (m_TilePlacementTopLeftCorner.y - y)]) continue;

                Vector3 worldSpawnPosition = GridHelperClass.Instance.GridToWorld(x, y);
                SetupOrReuseTile(worldSpawnPosition, -y, new Vector2(x, y));

                count++;
            }
        }

        // Stored last and kept untruncated; IsOutOfBounds and UpdateBoarders measure against this
        // point.
        currentGridRefferencePoint = gridPosition;
    }

    /// <summary>
    /// Prefers a tile from the reuse list and spawns from the "WorldTiles" pool only when that list
    /// is empty; either way the tile joins the displayed list. Content comes from the subscription
    /// cache when it has data for the cell, otherwise from the procedural terrain type.
    /// </summary>
    private void SetupOrReuseTile(Vector3 targetPosition, int depth, Vector2 gridPosition, string extraInfo = null)
    {
        GameObject newTile;
        WorldTile tile;
        if (m_ListOfReusableTerrainTiles.Count == 0)
        {
            newTile = AddPooledChild(this.gameObject, WorldTilePrefab.transform).gameObject;
            tile = newTile.GetComponent<WorldTile>();
            m_ListOfDisplayedTerrainTiles.Add(tile);
            if (extraInfo == null)
                extraInfo = tile.localizedName + ": " + gridPosition.x + "/" + gridPosition.y;

            newTile.transform.localScale = Vector3.one;
        }
        else
        {
            newTile = m_ListOfReusableTerrainTiles[0].gameObject;
            tile = (m_ListOfReusableTerrainTiles[0]);
            m_ListOfReusableTerrainTiles.RemoveAt(0);
            m_ListOfDisplayedTerrainTiles.Add(tile);
        }

        var cacheResource = CellSubscriptionManager.GetMapCachedResourceForGridPosition(gridPosition);
        if (cacheResource != null)
        {
            CellSubscriptionManager.UpdateTile(tile, cacheResource);
        }
        else
        {
            int terrainTileSpriteIndex = 0;
            terrainTileSpriteIndex = MapTerrainTile.GetSpriteTileType(gridPosition);

            tile.SetTerrainTile(gridPosition, (KingdomTileResource.TileSpriteType) terrainTileSpriteIndex);
        }
        // The position is applied after the content, for both new and reused tiles.
        newTile.transform.localPosition = targetPosition;
    }

    private Transform AddPooledChild(GameObject parent, Transform prefab)
    {
        // After parenting, the local transform is reset and the parent's layer is copied, so
        // layer-based culling and raycast masks treat the tile like the handler.
        Transform t = PoolManager.Pools["WorldTiles"].Spawn(prefab);
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        t.gameObject.layer = parent.layer;

        return t;
    }

    private void RemovePooledChild(Transform child)
    {
        PoolManager.Pools["WorldTiles"].Despawn(child, PoolManager.Pools["WorldTiles"].transform);
    }

    /// <summary>
    /// Returns the ID of the first landmark in array order whose Euclidean distance is within
    /// LandmarkRadius, which need not be the nearest one; returns null if none is. E.g. tile (10,
    /// 10) and landmark (13, 14) are 5 apart and match when the radius is at least 5.
    /// </summary>
    public static uint? GetClosestLandmark(Vector2 tileCoordinates)
    {
        Landmark[] landmarks = Game.KingdomLandmarks;
        for (byte i = 0; i < landmarks.Length; i++)
        {
            if (Math.Sqrt(Math.Pow(Math.Abs(tileCoordinates.x - landmarks[i].Coordinates.x), 2) +
                          Math.Pow(Math.Abs(tileCoordinates.y - landmarks[i].Coordinates.y), 2)) <= Game.Instance.LandmarkRadius)
            {
                return landmarks[i].ID; // early exit
            }  
        }
        return null;
    }
    public enum WarZoneArea { None, Forest, Wonder, WonderMargin }

    /// <summary>
    /// Classifies a cell relative to its kingdom's war zone centre: the centre itself first, then
    /// any cell with |dx| + |dy| &lt;= 4, then any cell within WarZoneRadius by Euclidean distance.
    /// E.g. offset (3, 1) sums to 4 and is margin; offset (5, 2) sums to 7 and counts as forest
    /// only when the radius is at least about 5.39.
    /// </summary>
    public static WarZoneArea IsWarZoneForest(Vector2 tileCoordinates)
    {
        Vector2 centerWarZone = WarZone.GetCenterGridCoordinates(
            Game.Instance.Kingdoms.GetRealKingdomId(tileCoordinates));
        if (tileCoordinates.x == centerWarZone.x && centerWarZone == tileCoordinates)
            return WarZoneArea.Wonder;
        float x = Math.Abs(tileCoordinates.x - centerWarZone.x);
        float y = Math.Abs(tileCoordinates.y - centerWarZone.y);
        // Will be used to show tiles inside a cross centered in the warzone
        if (x + y <= 4)
            return WarZoneArea.WonderMargin;
        double d = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
        if( d <= Game.Instance.WarZoneRadius)
            return WarZoneArea.Forest;
        
        return WarZoneArea.None;
    }

    /// <summary>
    /// Setup a tile from grid
    /// </summary>
    /// <param name="gridPosition">grid position of tile on the grid</param>
    /// <param name="tile">Display object</param>
    public static void SetTile(Vector2 gridPosition, WorldTile tile,
        KingdomTileResource.TileSpriteType tileSpriteType, bool outlanderFlag=false)
    {
        // Depth -y gives rows lower on the map larger depth values.
        tile.sprite.enabled = true;
        int depth = -(int) gridPosition.y;

        tile.SetGridPosition(gridPosition);
        tile.SetDisplayData(tileSpriteType, depth, outlanderFlag);

        // add superglow landmark tile
        if (GetClosestLandmark(gridPosition) != null)
        {
            // A tile within a landmark's radius is highlighted with that landmark's ID; any other
            // tile gets None, so a reused tile loses an earlier highlight.
            tile.HighlightLandmarkInfluence(tileSpriteType, GetClosestLandmark(gridPosition));
        } else {
            tile.HighlightLandmarkInfluence(KingdomTileResource.TileSpriteType.None, default(uint?));
        }


        if (tileSpriteType == KingdomTileResource.TileSpriteType.Wonder1)
        {
            tile.SetWonderSpriteAndFX(tileSpriteType);
        }

		// Every overlay is cleared because tiles are recycled, so a reused tile shows nothing left
		// from its previous cell.
		tile.SetWonderTitle (null);
        tile.SetDescriptiveLabelColor(Color.white);
        tile.SetDescriptiveLabel(false, string.Empty);
        tile.SetLevelLabel(false, String.Empty);
        tile.SetGatherIndicator(false, false, false);
        tile.SetShield(false);
        tile.SetCountryFlag(String.Empty, false);
        tile.SetPlayerSideFlag(PlayerSide.None, false);
        tile.SetWonderShield(false);
        tile.SetFire(false);
        tile.SetSmoke(false);
        tile.SetMonster(false, MonsterCacheResource.MonsterType.None, string.Empty, 0);

        int kingdomId = Game.Instance.Kingdoms.GetRealKingdomId(gridPosition);
        // Dimmed only when the tile's kingdom is neither the user's original nor current kingdom
        // and is not an outlander kingdom.
        tile.SetupAsInactiveKingdom(kingdomId != Game.Instance.User.MyOrOriginalRealKingdom
                                    && kingdomId != Game.Instance.User.KingdomId
                                    && !KvKGameEvent.IsOutlander(kingdomId));

        // Check if set up something that is interactive and add the popup window to it
        UIModalButton modalTile = tile.gameObject.GetComponent<UIModalButton>();
        // The first matching tile kind picks the details view; a tile of no listed kind keeps
        // whatever view the button already had.
        if (GameManager.Instance != null && modalTile != null)
        {
            modalTile.darkOverlay = true;
            modalTile.mAction = UIModalButton.ModalAction.Show;
            if (tile.IsTerrain())
            {
                modalTile.view = GameManager.Instance.uiModals.terrainTileDetails.gameObject;
            }
            else if (tile.IsKingdom())
            {
                modalTile.view = GameManager.Instance.uiModals.kingdomTileDetails.gameObject;
            }
            else if (tile.IsResource())
            {
                modalTile.view = GameManager.Instance.uiModals.resourceGatherTileDetails.gameObject;
            }
            else if (tile.IsMonster())
            {
                modalTile.view = GameManager.Instance.uiModals.monsterTileDetails.gameObject;
            }
            else if (tile.IsLandmark())
            {
                modalTile.view = GameManager.Instance.uiModals.landmarkTileModal.gameObject;
                modalTile.darkOverlay = false; // this is essential for the prompters (they need to see this modal to prompt it...)
            }
            else if (tile.IsWonder())
            {
                modalTile.view = GameManager.Instance.uiModals.wonderBuildingTileDetails.gameObject;
            }
            else if (tile.IsWonderForest())
            {
                modalTile.view = GameManager.Instance.uiModals.wonderForestTileDetails.gameObject;
            }

        }
    }

    /// <summary>
    /// Sets up the input colliders depending on current world position
    /// </summary>
    /// <param name="isOn"></param>
    /// <param name="currentWorldPosition"></param>
    public void SetSpriteCollidersState(bool isOn, Vector3 currentWorldPosition)
    {
        // The visible rectangle is the UI-unit screen size scaled by the camera's orthographic
        // size and centred on the given position; e.g. an 1152x768 screen at size 1 around (0, 0)
        // spans x -576..576 and y -384..384.
        float yMin = currentWorldPosition.y - ((GridHelperClass.Instance.ScreenSize.y * KingdomCamera.orthographicSize) / 2f);
        float yMax = currentWorldPosition.y + ((GridHelperClass.Instance.ScreenSize.y * KingdomCamera.orthographicSize) / 2f);
        float xMin = currentWorldPosition.x - ((GridHelperClass.Instance.ScreenSize.x * KingdomCamera.orthographicSize) / 2f);
        float xMax = currentWorldPosition.x + ((GridHelperClass.Instance.ScreenSize.x * KingdomCamera.orthographicSize) / 2f);
        for (int i = 0; i < m_ListOfDisplayedTerrainTiles.Count; i++)
        {
            WorldTile tile = m_ListOfDisplayedTerrainTiles[i];
            if (tile == null)
                continue;
            // Each side is widened by one tile size so partly visible tiles count; tiles outside
            // keep whatever collider state they had.
            if (tile.transform.localPosition.x < (xMax + tile.widget.width))
            {
                if (tile.transform.localPosition.x > (xMin - tile.widget.width))
                {
                    if (tile.transform.localPosition.y < (yMax + tile.widget.height))
                    {
                        if (tile.transform.localPosition.y > (yMin - tile.widget.height))
                        {
                            tile.SetBoxColliderState(isOn);
                        }
                    }
                }
            }
        }
    }

	/// <summary>
	/// Returns the main UI object hit at the touch position
	/// </summary>
	private GameObject CheckForMainUICollision(Vector2 touchPosition)
	{
		
		// Only colliders on the "Main UI" layer within 10000 units of the main camera are tested;
		// the result is the parent of the hit collider.
		Ray ray = Camera.main.ScreenPointToRay(touchPosition);
		RaycastHit hit;
		GameObject curCamObject = null;
		int MainUILayer = 1 << LayerMask.NameToLayer ("Main UI");
		if (Physics.Raycast(ray, out hit, 10000.0f, MainUILayer))
		{
			curCamObject = hit.collider.transform.parent.gameObject;
		}
		return curCamObject;
	}

    /// <summary>
    /// Sets up colliders for interactive sprites in the grid and input layers
    /// </summary>
    public GameObject CheckForKingdomCollision(Vector2 touchPosition)
    {
        GameObject curCamObject = null;
        // The drag surface is switched off so the raycast cannot hit it instead of a tile, and it
        // is switched back on at the end.
        GameObject terrainCollider = GameObject.FindGameObjectWithTag("DragBoxColliderWorldTerrain");
        if (terrainCollider != null)
        {
            terrainCollider.SetActive(false);
        }
        int layerMask = 1 << LayerMask.NameToLayer("Main UI");
		// With the mask inverted, the kingdom raycast hits every layer except Main UI.
		layerMask = ~layerMask;

		// enable world tile and march colliders
		SetSpriteCollidersState(true, -scrollView.transform.localPosition);
		MarchManager.Instance.SetSpriteCollidersState(true, -scrollView.transform.localPosition);

		//Prority to main UI Detection. ex: Upgrade popup on top of tile
		curCamObject = CheckForMainUICollision(touchPosition);
		// A hit counts only when the parent object itself is on Main UI; otherwise the kingdom
		// camera raycast is tried.
		if (curCamObject != null && curCamObject.layer != LayerMask.NameToLayer ("Main UI"))
		{
			curCamObject = null;
		}


		if (curCamObject == null) {
			Ray ray = KingdomCamera.ScreenPointToRay(touchPosition);
			RaycastHit hit;

			// world tiles and other game element colliders are in this method
			if (Physics.Raycast(ray, out hit, 10000.0f, layerMask))
			{
				curCamObject = hit.collider.transform.parent.gameObject;
			}
		}
		
        // disable world tile and march colliders
        MarchManager.Instance.SetSpriteCollidersState(false, -scrollView.transform.localPosition);
        SetSpriteCollidersState(false, -scrollView.transform.localPosition);
        if (terrainCollider != null)
        {
            terrainCollider.SetActive(true);
        }
        // The parent of the hit collider, or null when nothing was hit.
        return curCamObject;
    }

    #region Monobehaviour Methods

    /// <summary>
    /// Update grid sprite offsets
    /// </summary>
    private void Update()
    {
        // Nothing happens while the kingdom view object is inactive. UpdateKingdomMap receives a
        // possibly fractional grid point and stores it as the new reference.
        if (GameManager.Instance.uiComponents.kingdomView.activeSelf && GridHelperClass.Instance.IsOutOfBounds(-scrollView.transform.localPosition, currentGridRefferencePoint))
        {
            Instance.UpdateKingdomMap(GridHelperClass.Instance.WorldToGrid(-scrollView.transform.localPosition));
            UpdateBoarders(currentGridRefferencePoint);
        }
    }

    /// <summary>
    /// Places the two border sprites on a kingdom edge near the reference point. The subtraction
    /// reads currentGridRefferencePoint rather than the argument, so the map must be updated first.
    /// </summary>
    public void UpdateBoarders(Vector2 gridPosition)
    {
        if (Game.Instance.Kingdoms != null && GridHelperClass.Instance != null)
        {
            Vector2 displayGrid = Game.Instance.Kingdoms.GetKingdomDisplayGridPosition(gridPosition);

            float boarderDisplayGridPositionX = -1f;
            float boarderDisplayGridPositionY = -1f;

            // E.g. display x 30 with reference x 130 puts the border at 100; display x 70 with
            // reference x 170 puts it at 100 + KingdomWidth.
            if (displayGrid.x < 50)
            {
                boarderDisplayGridPositionX = currentGridRefferencePoint.x - displayGrid.x;
            }
            else
            {
                boarderDisplayGridPositionX = currentGridRefferencePoint.x - displayGrid.x +
                                              KingdomsHandler.KingdomWidth;
            }

            if (displayGrid.y < 50)
            {
                boarderDisplayGridPositionY = currentGridRefferencePoint.y - displayGrid.y;
            }
            else
            {
                boarderDisplayGridPositionY = currentGridRefferencePoint.y - displayGrid.y +
                                              KingdomsHandler.KingdomHeight;
            }

            bool isDirty = false;

            // Compared against the last applied value, so repeated calls at the same position
            // leave the sprites untouched.
            if (boarderDisplayGridPositionX != boarderOnX)
            {
                boarderOnX = (int) boarderDisplayGridPositionX;
                isDirty = true;
            }

            if (boarderDisplayGridPositionY != boarderOnY)
            {
                boarderOnY = (int) boarderDisplayGridPositionY;
                isDirty = true;
            }

            if (isDirty)
            {
                // Each sprite spans three kingdoms in UI units: three times KingdomWidth cells at
                // half a sprite width per cell.
                boarderOnXSprite.width = (int) (3f * KingdomsHandler.KingdomWidth *
                                                GridHelperClass.Instance.SpriteSize.x / 2);
                boarderOnYSprite.height = (int) (3f * KingdomsHandler.KingdomHeight *
                                                 GridHelperClass.Instance.SpriteSize.y / 2);
                // Both sprites share one offset, the grid corner where the two border lines cross.
                Vector2 boarderOffset = GridHelperClass.Instance.GridToWorld(boarderOnX, boarderOnY);
                boarderOnXSprite.gameObject.transform.localPosition = boarderOffset;
                boarderOnYSprite.gameObject.transform.localPosition = boarderOffset;
            }
        }
        else
        {
            Debug.LogWarning("::: Should have reported error here, but i kind of dont update border b/c something is null. Good Job, Me!");
        }
    }

    /// <summary>
    /// Asociate variables from inspector window
    /// </summary>
    private void Reset()
    {
        // Unity calls Reset when the component is added or reset in the editor; it fills the
        // inspector references from the resource path, the parent object and the tagged camera.
        WorldTilePrefab = Resources.Load("UI/worldTile") as GameObject;
        scrollView = transform.parent.gameObject;
        KingdomCamera = GameObject.FindGameObjectWithTag("KingdomCamera").GetComponent<Camera>();
    }

    /// <summary>
    /// Retrieving the tile located at the coordinate
    /// If the tile wasn't found among the displayed tiles, null is returned
    /// </summary>
    /// <param name="coord"></param>
    /// <returns></returns>
    public WorldTile GetWorldTile(Vector2 coord)
    {
        // Searches only the displayed tiles and returns the first match, so a cell outside the
        // buffer is never found.
        for (int i = 0; i < m_ListOfDisplayedTerrainTiles.Count; i++)
        {
            WorldTile t = m_ListOfDisplayedTerrainTiles[i];
            if (t.GetGridPosition() == coord)
            {
                return t;
            }
        }

        return null;
    }

    public void ResetSpritesFromCellToDefault(Vector2 cell)
    {
        for (int i = 0; i < m_ListOfDisplayedTerrainTiles.Count; i++)
        {
            WorldTile t = m_ListOfDisplayedTerrainTiles[i];
            // Tiles whose cached resource belongs to this cell get their procedural terrain sprite
            // back; a wonder-forest tile may get a different random variant.
            if (t.cacheResource.Cell == cell)
            {
                t.SetTerrainTile(t.GetGridPosition(), (KingdomTileResource.TileSpriteType) MapTerrainTile.GetSpriteTileType(t.GetGridPosition()));
            }
        }
    }
	/// <summary>
    /// Refresh specific tile content after a teleport
    /// </summary>
    public void UpdateTileTintsAfterTeleport()
    {
        Vector2 newGridAfterTeleport = new Vector2(Game.Instance.User.X, Game.Instance.User.Y);
        int otherKingdomId = -1;
        // Only the first KvK event is considered, and its other kingdom is used only while that
        // event is a kill event.
        var gameEvent = Game.Instance.GameEvents.FirstOrDefault(x => x.GameEventType == GameEvent.EventType.KVKEvent);
        if (gameEvent != null && gameEvent.IsKillEvent())
            otherKingdomId = (gameEvent as KvKGameEvent).OtherKingdom;

        foreach (var worldTile in m_ListOfDisplayedTerrainTiles)
        {
            int currentKingdomId = Game.Instance.Kingdoms.GetRealKingdomId(worldTile.cacheResource.GridPosition);
            // A tile is dimmed when its kingdom differs from the user's current one; during a kill
            // event it must also be neither the opposing kingdom nor the user's original display
            // kingdom.
            worldTile.SetupAsInactiveKingdom(
                currentKingdomId != Game.Instance.Kingdoms.GetRealKingdomId(newGridAfterTeleport) && (otherKingdomId == -1
                || (otherKingdomId != currentKingdomId && currentKingdomId != Game.Instance.Kingdoms.GetRealKingdomId(Game.Instance.User.MyOrOriginalDisplayKingdom))));
        }
    }
    
    #endregion

}
