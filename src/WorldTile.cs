/*
 * Turns one map tile into terrain, a monster, a wonder, a castle, a resource point or a gathering
 * march. Each Set...Resource method picks a sprite type and hands it to
 * KingdomGridHandler.SetTile, then sets labels, flags and effects from the matching cache
 * resource. That resource is stored in cacheResource, so later code can read what the tile shows.
 * The tile also holds its grid coordinates and a level, and runs HOTween sequences for
 * highlighting, tinting and the landmark overlay.
 */
using System;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// World tile. each tile has a simple prefab representation, the object is
/// changed by swapping out the sprite. the mechanic is simple enough there's no need to make
/// seperate prefab per tile. 
/// </summary>
public class WorldTile : KingdomTileResource
{
    public UIWidget widget;
    /// <summary>
    /// Replaced by every setup method; terrain tiles get a new MapCacheResource, so the field is
    /// set even when nothing stands on the tile.
    /// </summary>
    public MapCacheResource cacheResource;

    /// <summary>
    /// SerializeField lets Unity serialize this private grid position; it changes only through
    /// SetGridPosition.
    /// </summary>
    [SerializeField]
    Vector2 _coordinates;
    /// <summary>
    /// Within this class only SetMonsterResource assigns it; the other setup methods leave the
    /// earlier value for GetLevel.
    /// </summary>
    int _level;

    /// <summary>
    /// _s the up as inactive kingdom.
    /// </summary>
    /// <param name="otherKingdomFlag">If set to <c>true</c> other kingdom flag.</param>
    public void SetupAsInactiveKingdom(bool otherKingdomFlag)
    {
        // Other-kingdom tiles get the shared grey tint; white returns the sprite to its plain
        // color.
        if (otherKingdomFlag)
            TintTile(otherKingdomTintColor);
        else
            TintTile(Color.white);
    }

    /// <summary>
    /// _s the grid position.
    /// </summary>
    /// <param name="tilePos">Tile position.</param>
    public void SetGridPosition(Vector2 tilePos)
    {
        _coordinates = tilePos;
    }

    /// <summary>
    /// _s the world position.
    /// </summary>
    /// <returns>The world position.</returns>
    public Vector2 GetGridPosition()
    {
        return _coordinates;
    }

    public int GetLevel()
    {
        return _level;
    }

    /// <summary>
    /// _s the terrain tile.
    /// </summary>
    /// <param name="gridPosition">Grid position.</param>
    /// <param name="tileSpriteType">Tile sprite type.</param>
    public void SetTerrainTile(Vector2 gridPosition, TileSpriteType tileSpriteType)
    {
        // Clears landmark and wonder effects left over from what the tile showed before, since
        // plain terrain shows neither.
        SetLandmarkFXOff();
        SetWonderFXOff();

        KingdomGridHandler.SetTile(gridPosition, this, tileSpriteType, false);

        // The cell comes from CellSubscriptionManager.GridToCell for the same position.
        cacheResource = new MapCacheResource(gridPosition, CellSubscriptionManager.GridToCell(gridPosition));

        // Hides the country and side flags that SetCastleResource may have turned on.
        countryFlag.gameObject.SetActive(false);
        playerSideFlag.gameObject.SetActive(false);
    }

    /// <summary>
    /// _s the monster.
    /// </summary>
    /// <param name="mapCachedResource">Map cached resource.</param>
    public void SetMonsterResource(MonsterCacheResource mapCachedResource)
    {
        KingdomGridHandler.SetTile(mapCachedResource.GridPosition, this, TileSpriteType.Monster, false);
        SetMonster(true, mapCachedResource.Type, mapCachedResource.Name, mapCachedResource.Level);
        // Keeps the monster's level so GetLevel returns it.
        _level = mapCachedResource.Level;

        cacheResource = mapCachedResource;
    }

    /// <summary>
    /// _s the wonder.
    /// </summary>
    /// <param name="mapCachedResource">Map cached resource.</param>
    public void SetWonderResource(WonderCacheResource mapCachedResource)
    {
        KingdomGridHandler.SetTile(mapCachedResource.GridPosition, this, TileSpriteType.Wonder1, false);

        // The shield shows only when the wonder's status is Protected.
        SetWonderShield(mapCachedResource.Status == WonderCacheResource.WonderStatus.Protected);

        // A null or empty king name shows the not-occupied text; otherwise the king name sits on
        // the first line, with acronym and alliance name joined on the second.
        SetDescriptiveLabel(true,
            string.IsNullOrEmpty(mapCachedResource.KingName)
                ? I2.Loc.ScriptLocalization.WonderNotOccupied
                : mapCachedResource.KingName + "\n" + mapCachedResource.AllianceAcronym +
                  mapCachedResource.AllianceName);

        cacheResource = mapCachedResource;

        SetWonderFlag(mapCachedResource.AllianceCountryCode);
    }

    /// <summary>
    /// _s the castle.
    /// </summary>
    /// <param name="mapCachedResource">Map cached resource.</param>
    public void SetCastleResource(CastleCacheResource mapCachedResource)
    {
        TileSpriteType typeTile;
        // Level picks the sprite in bands: below 5 Castle1, 5 to 9 Castle2, 10 to 14 Castle3, 15
        // to 19 Castle4, exactly 20 Castle5, 21 or more Castle6; level 12 fails the first two
        // tests and gets Castle3.
        if (mapCachedResource.Level < 5)
        {
            typeTile = TileSpriteType.Castle1;
        }
        else if (mapCachedResource.Level < 10)
        {
            typeTile = TileSpriteType.Castle2;
        }
        else if (mapCachedResource.Level < 15)
        {
            typeTile = TileSpriteType.Castle3;
        }
        else if (mapCachedResource.Level < 20)
        {
            typeTile = TileSpriteType.Castle4;
        }
        else if (mapCachedResource.Level < 21)
        {
            typeTile = TileSpriteType.Castle5;
        }
        else if (mapCachedResource.Level < 22)
        {
            typeTile = TileSpriteType.Castle6;
        }
        else
        {
            typeTile = TileSpriteType.Castle6;
        }

        // decide if the tile will show the realkingdomId or gridcontent kingdomId
        int kingdomId = mapCachedResource.FromKingdomId != 0 ? mapCachedResource.FromKingdomId : Game.Instance.Kingdoms.GetRealKingdomId(GetGridPosition());

        // isMissted is true when the owner's name equals the current user's name.
        bool isMissted = mapCachedResource.OwnerName == Game.Instance.User.Name;
        // Outlander castles get the other-kingdom sprite through the last SetTile argument and a
        // reddish label further down.
        bool isOtherKingdom = KvKGameEvent.IsOutlander(kingdomId);
        // For a kingdom taking part in KvK whose display id comes back as 12, the label gets "
        // #[12]" appended; otherwise nothing is added.
        string kingdomSufix = KvKGameEvent.IsInvolvedInKvK(kingdomId) ? " #[" + Game.Instance.Kingdoms.GetDisplayKingdomId(kingdomId) + "]" : string.Empty;

        KingdomGridHandler.SetTile(mapCachedResource.GridPosition, this, typeTile, isOtherKingdom);

        SetDescriptiveLabel(true, mapCachedResource.AllianceAcronym + mapCachedResource.OwnerName + kingdomSufix);
        SetCountryFlag(mapCachedResource.CountryCode, true);
        SetPlayerSideFlag(mapCachedResource.PlayerSide, true);
        SetLevelLabel(true, mapCachedResource.Level.ToString());
        SetShield(mapCachedResource.HasShield);
        SetFire(mapCachedResource.HasFire);
        SetSmoke(mapCachedResource.HasSmoke);
        // Each title becomes "the" plus the WonderTitleKind name of the entry's Value; an empty
        // TitleIds passes null.
        SetWonderTitle(mapCachedResource.TitleIds.Count == 0 ? null : mapCachedResource.TitleIds.Select(x => "the" + ((WonderTitleKind)x.Value).ToString()).ToArray());

        cacheResource = mapCachedResource;

        // Label color goes in order: the user's own castle green, then the user's alliance cyan
        // (only while the user is in one), then outlanders light red; any other castle keeps the
        // label's current color.
        if (isMissted)
        {
            SetDescriptiveLabelColor(Color.green);
        }
        else if (mapCachedResource.AllianceID == Game.Instance.User.AllianceId && Game.Instance.User.IsInAlliance)
        {
            SetDescriptiveLabelColor(Color.cyan);
        }
        else if (isOtherKingdom)
        {
            SetDescriptiveLabelColor(new Color(1, 0.5411765f, 0.5411765f));
        }
    }

    /// <summary>
    /// _s the gather point.
    /// </summary>
    /// <param name="mapCachedResource">Map cached resource.</param>
    public void SetGatherPointResource(GatherPointCacheResource mapCachedResource)
    {
        TileSpriteType type = TileSpriteType.None;

        // Any resource type not listed leaves the sprite type None.
        switch (mapCachedResource.MapResourceType)
        {
            case MapCacheResource.ResourceType.Stone:
                type = TileSpriteType.Stone;
                break;
            case MapCacheResource.ResourceType.Food:
                type = TileSpriteType.Food;
                break;
            case MapCacheResource.ResourceType.Iron:
                type = TileSpriteType.Iron;
                break;
            case MapCacheResource.ResourceType.Silver:
                type = TileSpriteType.Silver;
                break;
            case MapCacheResource.ResourceType.Wood:
                type = TileSpriteType.Wood;
                break;
            case MapCacheResource.ResourceType.GoldKvK:
                type = TileSpriteType.GoldKvK;
                break;
        }
        KingdomGridHandler.SetTile(mapCachedResource.GridPosition, this, type, false);
        SetLevelLabel(true, mapCachedResource.Level.ToString());

        cacheResource = mapCachedResource;
    }

    /// <summary>
    /// _s the gathering resource.
    /// </summary>
    /// <param name="mapCachedResource">Map cached resource.</param>
    public void SetGatheringResource(GatheringCacheResource mapCachedResource)
    {
        TileSpriteType type = TileSpriteType.None;

        // Same type-to-sprite mapping as SetGatherPointResource.
        switch (mapCachedResource.MapResourceType)
        {
            case MapCacheResource.ResourceType.Stone:
                type = TileSpriteType.Stone;
                break;
            case MapCacheResource.ResourceType.Food:
                type = TileSpriteType.Food;
                break;
            case MapCacheResource.ResourceType.Iron:
                type = TileSpriteType.Iron;
                break;
            case MapCacheResource.ResourceType.Silver:
                type = TileSpriteType.Silver;
                break;
            case MapCacheResource.ResourceType.Wood:
                type = TileSpriteType.Wood;
                break;
            case MapCacheResource.ResourceType.GoldKvK:
                type = TileSpriteType.GoldKvK;
                break;
        }
        KingdomGridHandler.SetTile(mapCachedResource.GridPosition, this, type, false);
        SetLevelLabel(true, mapCachedResource.Level.ToString());

        cacheResource = mapCachedResource;

        bool isMissted = false;

        // Checking AllianceId against 0 means a user with no alliance never matches marches whose
        // UserAllianceId is also 0.
        if (mapCachedResource.UserAllianceId == Game.Instance.User.AllianceId && Game.Instance.User.AllianceId != 0)
        {
            isMissted = true;
        }

        // The last argument is true when the current user owns this march.
        SetGatherIndicator(true, isMissted, mapCachedResource.OwnerID == Game.Instance.User.Id);
    }

    public enum Highlight { Attack = 3 }

    /// <summary>
    /// _s the highlight tile.
    /// </summary>
    /// <param name="nrOfTimes">Nr of times.</param>
    public virtual void HighlightTile(int nrOfTimes = 1)
    {
        // Wonder tiles pulse highlightSprite's alpha; other tiles flash the main sprite's color.
        // Any running "TileShine" sequence is completed first, because the return step reads the
        // current alpha or color; read mid-flash, that value would stay after the highlight ends.
        if (_tileType == TileType.Wonder)
        {
            HOTween.Complete("TileShine");
            Sequence mySequence = new Sequence();
            for (int i = 0; i < nrOfTimes; i++)
            {
                // Each pass appends a 0.3 s fade to alpha 0.5 and a 0.3 s return, so nrOfTimes 2
                // gives four steps lasting 1.2 s in all.
                mySequence.Append(HOTween.To(highlightSprite, 0.3f, new TweenParms().Prop("alpha", 0.5f)));
                mySequence.Append(HOTween.To(highlightSprite, 0.3f, new TweenParms().Prop("alpha", highlightSprite.alpha)));
            }
            // HOTween.Complete by id finishes every tween with that id, so a highlight started on
            // any tile ends the one running on another.
            mySequence.id = "TileShine";
            mySequence.Play();
        }
        else
        {
            HOTween.Complete("TileShine");
            Sequence mySequence = new Sequence();
            for (int i = 0; i < nrOfTimes; i++)
            {
                // Each pass flashes to a fixed color for 0.3 s, then goes back over 0.3 s to the
                // color read when the sequence is built.
                mySequence.Append(HOTween.To(sprite, 0.3f, new TweenParms().Prop("color", new Color(0.0f, 0.88235295f, 0.9411765f, 1.0f))));
                mySequence.Append(HOTween.To(sprite, 0.3f, new TweenParms().Prop("color", sprite.color)));
            }
            mySequence.id = "TileShine";
            mySequence.Play();
        }
    }

    /// <summary>
    /// Static and shared by all tiles; a change reaches every later SetupAsInactiveKingdom call.
    /// </summary>
    public static Color otherKingdomTintColor = new Color(0.4f, 0.4f, 0.4f, 1.0f);

    public void TintTile(Color color)
    {
        // A tint set while a highlight runs is overwritten when the sequence returns to the color
        // it captured.
        sprite.color = color;
    }

    public void HighlightLandmarkInfluence(TileSpriteType tileSpriteType, uint? landmarkID = null)
    {
        bool isLandmarkSprite = tileSpriteType == TileSpriteType.Landmark1 ||
            tileSpriteType == TileSpriteType.Landmark2 ||
            tileSpriteType == TileSpriteType.Landmark3 ||
            tileSpriteType == TileSpriteType.Landmark4;

        // None hides the overlay and clears LandmarkAreaID; landmark sprites themselves leave the
        // overlay as it is; any other sprite shows it for the given landmark id.
        if (tileSpriteType == TileSpriteType.None)
        {
            landmarkFXOverlay.cachedGameObject.SetActive(false);
            LandmarkAreaID = null;
        }
        else if (!isLandmarkSprite)
        {
            landmarkFXOverlay.alpha = 0;
            LandmarkAreaID = landmarkID;
            // The overlay starts transparent and its tween waits a random 0.1 to 0.9 s, so tiles
            // in one area start fading in at different times.
            landmarkFXOverlayTween.delay = UnityEngine.Random.Range(0.1f, 0.9f);
            landmarkFXOverlay.cachedGameObject.SetActive(true);
            landmarkFXOverlayTween.enabled = true;
        }
    }
}
