/*
 * Converts between grid coordinates and local positions on a staggered map where one grid step is
 * half a sprite, and sizes the visible and buffered grid regions from the screen. A lazily built
 * shared instance measures the screen in UI units. The bounds size decides when the map must be
 * rebuilt, and the larger buffer size decides how many tiles are kept around the reference point.
 */
using UnityEngine;

public class GridHelperClass
{
    public Vector2 ScreenSize;
    protected static GridHelperClass m_Instance;
    private Vector2 m_SpriteSize;
    private uint m_NrOfSpritesOnHeight;
    private uint m_NrOfSpritesOnWidth;
    
    /// <summary>
    /// Leaves every size at zero, so GridToWorld then returns the origin for any coordinate.
    /// </summary>
    public GridHelperClass()
    {
    }
    
    public GridHelperClass(Vector2 _imgSize, Vector2 screenSize)
    {
        m_SpriteSize = _imgSize;
        ScreenSize = screenSize;
        // Counts are doubled because a grid step is half a sprite: 384x192 sprites on an 1152x768
        // screen give width 2*3=6 and height 2*4=8.
        m_NrOfSpritesOnHeight = 2 * (uint)Mathf.CeilToInt(ScreenSize.y / SpriteSize.y);
        m_NrOfSpritesOnWidth = 2 * (uint)Mathf.CeilToInt(ScreenSize.x / SpriteSize.x);
    }
    
    public Vector2 SpriteSize
    {
        get { return m_SpriteSize; }
    }
    
    public Vector2 GridBufferSize
    {
        get
        {
            // With counts 6 and 8 this gives a buffer of ceil(15)+5=20 columns and 16 rows.
            float width = Mathf.CeilToInt(m_NrOfSpritesOnWidth * 2.5f) + 5;
            float height = Mathf.CeilToInt(m_NrOfSpritesOnHeight * 2);

            return new Vector2((int)width, (int)height);
        }
    }
    
    /// <summary>
    ///     Get the size of the bounds for the grid up to the borders outside screen (this bounds wont include the
    ///     grid for the buffer
    /// </summary>
    public Vector2 GridBoundsSize
    {
        get
        {
            // Half the counts, e.g. (3, 4); IsOutOfBounds spans half of this on each side of the
            // reference point.
            float width = m_NrOfSpritesOnWidth / 2f;
            float height = m_NrOfSpritesOnHeight / 2f;

            return new Vector2(width, height);
        }
    }

    public static GridHelperClass Instance
    {
        get
        {
            // Needs an object tagged "MainRootUI" with a UIRoot. The ratio activeHeight /
            // Screen.height converts pixels to UI units, e.g. 0.5 for activeHeight 768 on a
            // 1536-pixel-high screen.
            if (m_Instance == null)
            {
                UIRoot uiRoot = GameObject.FindGameObjectWithTag("MainRootUI").GetComponent<UIRoot>();
                float ratio = (float) uiRoot.activeHeight / Screen.height;
                return m_Instance =
                    new GridHelperClass(new Vector2(384, 192), new Vector2(Screen.width * ratio, Screen.height * ratio));
            }
            return m_Instance;
        }
    }
    
    public bool IsOutOfBounds(Vector3 currentWorldPosition, Vector3 gridPosition)
    {
        // Corners are truncated to whole cells: bounds (3, 4) around (10, 10) give upper left (8,
        // 12) and bottom right (11, 8), where larger y is the upper edge.
        Vector3 upperLeftBounds = Instance.GridToWorld((int)((-GridBoundsSize.x / 2) + gridPosition.x), (int)((GridBoundsSize.y / 2) + gridPosition.y));
        Vector3 bottomRightBounds = Instance.GridToWorld((int)((GridBoundsSize.x / 2) + gridPosition.x), (int)((-GridBoundsSize.y / 2) + gridPosition.y));
        if (((currentWorldPosition.x > bottomRightBounds.x) || (currentWorldPosition.x < upperLeftBounds.x)) ||
            ((currentWorldPosition.y > upperLeftBounds.y) || (currentWorldPosition.y < bottomRightBounds.y)))
        {
            return true;
        }
        return false;
    }

    public bool IsOutOfBuffer(Vector3 currentWorldPosition, Vector3 gridPosition)
    {
        Vector3 upperLeftBounds = Instance.GridToWorld((int)((-GridBufferSize.x / 2) + gridPosition.x), (int)((GridBufferSize.y / 2) + gridPosition.y));
        Vector3 bottomRightBounds = Instance.GridToWorld((int)((GridBufferSize.x / 2) + gridPosition.x), (int)((-GridBufferSize.y / 2) + gridPosition.y));
        if (((currentWorldPosition.x > bottomRightBounds.x) || (currentWorldPosition.x < upperLeftBounds.x)) ||
            ((currentWorldPosition.y > upperLeftBounds.y) || (currentWorldPosition.y < bottomRightBounds.y)))
        {
            return true;
        }
        return false;
    }
    
    public Vector3 GridToWorld(Vector2 coord)
    {
        return GridToWorld(coord.x, coord.y);
    }
    
    public Vector3 GridToWorld(float x, float y)
    {
        // Each grid unit is half a sprite: with 384x192 sprites, grid (3, 4) maps to (576, 384,
        // 0).
        return new Vector3(
            (m_SpriteSize.x / 2f) * x,
            (m_SpriteSize.y / 2f) * y,
            0
        );
    }
    
    public Vector2 WorldToGrid(Vector3 worldPos)
    {
        // The result can be fractional; UpdateKingdomMap truncates it to whole cells.
        return new Vector2(
            worldPos.x / (m_SpriteSize.x / 2f),
            worldPos.y / (m_SpriteSize.y / 2f)
        );
    }
}
