/*
 * Configures how one world-map tile looks and which tile category it reports. SetDisplayData is
 * the central call: it maps a TileSpriteType to a TileType, an atlas sprite name and a localized
 * name, applies the sprite and depth, and for landmark and wonder values also switches on their
 * extra FX. The other Set methods toggle overlays on the same tile (labels, flags, shields, gather
 * marker, fire, smoke, monster), mostly checking activeSelf before changing anything. Fire and
 * smoke objects are created on first use and then reused. The Is* queries and getters read back
 * what the last SetDisplayData call stored.
 */
using UnityEngine;
using I2.Loc;

/// <summary>
/// Behaviour that sets world tile display sprites as well as any indicators like flags etc.
/// </summary>
public class KingdomTileResource : MonoBehaviour
{
	/// <summary>
	/// Type of tile sprite we want to display
	/// </summary>
	public enum TileSpriteType
	{
		/// <summary>
		/// Has no case in SetDisplayData, so passing None keeps the previous tile type and sprite
		/// name and only re-applies them with the new depth.
		/// </summary>
		None,

		//Terrain
		Grass1,
		Grass2,
		Grass3,
		Forest1,
		Forest2,
		Hills1,
		Hills2,
		Swamp1,
		Mountain1,
		Mountain2,

		//Kingdom
		Castle1,
		Castle2,
		Castle3,
		Castle4,
		Castle5,
		Castle6,

		//Resource
		Stone,
		Wood,
		Iron,
		Food,
		Silver,

		//Monster
		Monster,

		//Landmark
		Landmark1,

		//Landmark
		Landmark2,

		//Landmark
		Landmark3,

		//Landmark
		Landmark4,

		//Wonder
		WarZoneForest1,
		WarZoneForest2,
		WarZoneForest3,
		WonderMargin,
		Wonder1,
		GoldKvK,
		Castle7,

		//Names MapTerrainTile uses for the same sprites
		Grass = Grass1, GrassAndStones = Grass2, TreesLeft = Forest1, TreesMiddle = Forest2, TreesWater = Swamp1, Water1 = Swamp1, WateFishes = Swamp1, Sand = Hills1, SandCactus = Hills2,
		WonderForest1 = WarZoneForest1, WonderForest2 = WarZoneForest3, WonderPlateau = WonderMargin,
	}

	/// <summary>
	/// Numbered from 1, so 0, the value of a field never assigned, matches none of the Is* checks
	/// below.
	/// </summary>
	public enum TileType
	{
		Terrain		= 1,
		Resource	= 2,
		Castle		= 3,
		Monster		= 4,
		Landmark	= 5,
		Wonder		= 6,
		WonderForest = 7,
	}

	public uint? LandmarkAreaID = null;

	/// <summary>
	/// Last value passed to SetDisplayData, returned unchanged by GetTileSpriteType.
	/// </summary>
	[SerializeField]
	TileSpriteType _tileSpriteType;

	/// <summary>
	/// Atlas sprite name chosen by SetDisplayData; for Wonder1 and None it keeps whatever an
	/// earlier call set.
	/// </summary>
	[SerializeField]
	string _spriteName;

	public UISprite sprite;
	public UIAtlas Atlas;

	//Level Indicators
	[SerializeField]
	protected TileType _tileType;
	/// <summary>
	/// Reset to true by every SetDisplayData call and cleared only for WonderMargin;
	/// SetBoxColliderState ANDs it with its argument, so a cleared flag keeps the collider off.
	/// </summary>
	private bool isClickable = true;
	public BoxCollider touchCollider;
	public UILabel descriptiveLabelDisplay;
	public UISprite descriptiveLabelDisplayBackground;
	public UILabel levelLabelDisplay;
	public UISprite levelLabelDisplayBackground;
	public UISprite gatherSprite;
	public UISprite shieldSprite;
	/// <summary>
	/// Filled from ScriptLocalization by SetDisplayData and stays empty until the first call.
	/// </summary>
	public string localizedName = string.Empty;

	/// <summary>
	/// Null until SetFire(true) instantiates the prefab, unless assigned in the inspector; after
	/// that the same object is toggled.
	/// </summary>
	public GameObject fireObject;
	public GameObject smokeObject;

	public SpriteRenderer monsterRenderer;
	public Animator monsterAnimator;
	public UILabel monsterNameLabel;
	public UILabel monsterLevelLabel;
	public GameObject fxHolder;
	public GameObject ogreFx;
	public GameObject wraithFX;
	public GameObject dragonFx;

	/// <summary>
	/// Local offsets and rotations applied once when the fire and smoke prefabs are instantiated
	/// under the tile sprite; both sit at z = -70 relative to it.
	/// </summary>
	private Vector3 smokePosition = new Vector3(0f, 26f, -70f);
	private Vector3 smokeRotation = new Vector3(0f, 180f, 0f);
	private Vector3 firePosition = new Vector3(0f, -20f, -70f);
	private Vector3 fireRotation = new Vector3(-89f, 0f, 0f);

	[Header("Landmark FX")]
	public TweenAlpha landmarkFXOverlayTween;
	public UISprite landmarkFXOverlay;
	public GameObject landmarkFX;
	public GameObject stonehengeFX;
	public GameObject sherwoodForestFX;
	public GameObject excaliburFX;
	public GameObject camelotFX;

	[Header("Wonder FX")]
	public UISprite wonderSprite;
	public UISprite highlightSprite;
	public UISprite wonderTitleSprite;
	public UISprite wonderShieldSprite;
	public UISprite wonderCountryFlag;

	//Country name has larger pixel area so it has to be a UISprite
	public UISprite countryFlag;
	public UISprite playerSideFlag;

	public void SetDescriptiveLabelColor(Color labelColor)
	{
		// Unlike the other setters, this tolerates an unassigned label and then does nothing.
		if (descriptiveLabelDisplay != null)
		{
			descriptiveLabelDisplay.color = labelColor;
		}
	}

	/// <summary>
	/// Turns world tile descriptive indicator label on/off
	/// </summary>
	/// <param name="isOn">Whether it should be on or off</param>
	/// <param name="text">Text we want the label to display</param>
	public void SetDescriptiveLabel (bool isOn, string text)
	{
		// Both branches use the label and its background, so both references must be assigned.
		if (isOn)
		{
			// Reuses an ArabicHelper already on the label or adds one, then sets shouldFixRTL
			// every time, so the flag is on even for a helper that was added elsewhere with it
			// off.
			ArabicHelper descriptiveHelper = descriptiveLabelDisplay.gameObject.GetComponent<ArabicHelper>();
			if (descriptiveHelper == null)
			{
				descriptiveHelper = descriptiveLabelDisplay.gameObject.AddComponent<ArabicHelper>();
			}
			descriptiveHelper.shouldFixRTL = true;
			descriptiveLabelDisplay.text = text;
			// The label's depth is above its background's, so the text renders on top of it.
			descriptiveLabelDisplay.depth = 100000001;
			descriptiveLabelDisplayBackground.depth = 10000000;
			// The activeSelf checks skip NGUITools.SetActive when the object is already in the
			// wanted state.
			if (!descriptiveLabelDisplay.cachedGameObject.activeSelf)
			{
				NGUITools.SetActive(descriptiveLabelDisplay.cachedGameObject, true);
			}
			if (!descriptiveLabelDisplayBackground.cachedGameObject.activeSelf)
			{
				NGUITools.SetActive(descriptiveLabelDisplayBackground.cachedGameObject, true);
			}
		}
		else
		{
			if (descriptiveLabelDisplayBackground.cachedGameObject.activeSelf)
			{
				NGUITools.SetActive(descriptiveLabelDisplayBackground.cachedGameObject, false);
			}
			if (descriptiveLabelDisplay.cachedGameObject.activeSelf)
			{
				NGUITools.SetActive(descriptiveLabelDisplay.cachedGameObject, false);
			}
		}
	}

	/// <summary>
	/// Turns world tile level indicator label on/off
	/// </summary>
	/// <param name="isOn">Whether it should be on or off</param>
	/// <param name="text">Text we want the label to display</param>
	public void SetLevelLabel (bool isOn, string text)
	{
		if (isOn)
		{
			ArabicHelper levelHelper = levelLabelDisplay.gameObject.GetComponent<ArabicHelper>();
			if (levelHelper == null)
			{
				levelHelper = levelLabelDisplay.gameObject.AddComponent<ArabicHelper>();
			}
			levelHelper.shouldFixRTL = true;
			levelLabelDisplay.text = text;
			// Same pattern as SetDescriptiveLabel: the label sits one depth step above its
			// background.
			levelLabelDisplay.depth = 10000001;
			levelLabelDisplayBackground.depth = 10000000;
			if (!levelLabelDisplay.cachedGameObject.activeSelf)
			{
				NGUITools.SetActive(levelLabelDisplay.cachedGameObject, true);
			}
			if (!levelLabelDisplayBackground.cachedGameObject.activeSelf)
			{
				NGUITools.SetActive(levelLabelDisplayBackground.cachedGameObject, true);
			}
		}
		else
		{
			if (levelLabelDisplayBackground.cachedGameObject.activeSelf)
			{
				NGUITools.SetActive(levelLabelDisplayBackground.cachedGameObject, false);
			}
			if (levelLabelDisplay.cachedGameObject.activeSelf)
			{
				NGUITools.SetActive(levelLabelDisplay.cachedGameObject, false);
			}
		}
	}

	public void SetWonderTitle(string[] titles)
	{
		// Hidden when titles is null; otherwise shown with titles[0] as its sprite, so a non-null
		// array needs at least one element and later elements are ignored.
		NGUITools.SetActive(wonderTitleSprite.cachedGameObject, titles != null);
		if (titles != null)
		{
			wonderTitleSprite.spriteName = titles[0];
		}
	}

	public void SetLandmarkFXOff()
	{
		// Hides the whole group that SetLandmarkFX activates; SetDisplayData never does this, so a
		// reused tile keeps its landmark FX until this is called.
		NGUITools.SetActive(landmarkFX, false);
	}

	public void SetCountryFlag(string countryCode, bool visible = true)
	{
		// Hiding ignores countryCode and leaves the previous sprite name in place.
		if (visible == false)
		{
			countryFlag.gameObject.SetActive(false);
			return;
		}

		countryFlag.gameObject.SetActive(true);
		countryFlag.spriteName = countryCode;
	}

	public void SetPlayerSideFlag(PlayerSide side, bool visible = true)
	{
		if (visible == false)
		{
			playerSideFlag.gameObject.SetActive(false);
			return;
		}

		// Each side sets the first frame name and the UISpriteAnimation prefix together, so the
		// flag starts on frame 001 and animates through the matching frames; the flag object needs
		// a UISpriteAnimation component. Any other side hides the flag.
		switch (side)
		{
			case PlayerSide.North:

				playerSideFlag.spriteName = "north001";
				playerSideFlag.transform.GetComponent<UISpriteAnimation>().namePrefix = "north";
				playerSideFlag.gameObject.SetActive(true);
				break;

			case PlayerSide.South:

				playerSideFlag.spriteName = "south001";
				playerSideFlag.transform.GetComponent<UISpriteAnimation>().namePrefix = "south";
				playerSideFlag.gameObject.SetActive(true);
				break;

			default:
				playerSideFlag.gameObject.SetActive(false);
				break;
		}
	}

	public void SetWonderFlag(string countryCode)
	{
		// Activates the flag's parent object as well as setting the sprite name.
		wonderCountryFlag.transform.parent.gameObject.SetActive(true);
		wonderCountryFlag.spriteName = countryCode;
	}

	/// <summary>
	/// Shows and hides the monster tile's monster sprite and level indicator
	/// </summary>
	/// <param name="isOn">Whether it should be on or off</param>
	/// <param name="name">Monster name</param>
	/// <param name="level">Monster level</param>
	public void SetMonster (bool isOn, MonsterCacheResource.MonsterType monsterType, string name, int level)
	{
		// State changes only on a visibility transition: turning on an already visible monster, or
		// turning off a hidden one, does nothing, so switching a visible tile to another monster
		// type needs an off call first.
		GameObject parent = monsterRenderer.transform.parent.gameObject;
		if (!isOn && parent.activeSelf)
		{
			NGUITools.SetActive(parent, false);
		}
		else if (isOn && !parent.activeSelf)
		{
			// Helpers are added only when missing, with RTL fixing on; a helper already present is
			// left as it is.
			if (monsterNameLabel.GetComponent<ArabicHelper>() == null)
			{
				monsterNameLabel.gameObject.AddComponent<ArabicHelper>().shouldFixRTL = true;
			}
			if (monsterLevelLabel.GetComponent<ArabicHelper>() == null)
			{
				monsterLevelLabel.gameObject.AddComponent<ArabicHelper>().shouldFixRTL = true;
			}

			NGUITools.SetActive(parent, true);
			monsterNameLabel.text = name;
			monsterLevelLabel.text = level.ToString();

			Vector3 parentPos = new Vector3();
			Vector3 parentScale = new Vector3();

			// All FX children are turned off first so only the chosen monster's effect stays
			// active.
			NGUITools.SetActiveChildren(fxHolder, false);

			// Each type supplies sprite, animator controller, local offset and scale from
			// GameManager's uiAnimations; for example a Dragon sits at (108, -40) with scale 1.1.
			// A type with no case leaves both vectors at zero, so the renderer is placed at the
			// origin with zero scale.
			switch (monsterType)
			{
				case MonsterCacheResource.MonsterType.Ogre:
				{
					monsterRenderer.sprite = GameManager.Instance.uiAnimations.ogreSpriteRenderer;
					monsterAnimator.runtimeAnimatorController = GameManager.Instance.uiAnimations.ogreAnimator;
					parentPos = new Vector3(35, 10);
					parentScale = new Vector3(1.1f, 1.1f);
					NGUITools.SetActive(ogreFx, true);
					break;
				}
				case MonsterCacheResource.MonsterType.Wraith:
				{
					monsterRenderer.sprite = GameManager.Instance.uiAnimations.wraithSpriteRenderer;
					monsterAnimator.runtimeAnimatorController = GameManager.Instance.uiAnimations.wraithAnimator;
					parentPos = new Vector3(70, -25);
					parentScale = new Vector3(1f, 1f);
					NGUITools.SetActive(wraithFX, true);
					break;
				}
				case MonsterCacheResource.MonsterType.Dragon:
				{
					monsterRenderer.sprite = GameManager.Instance.uiAnimations.dragonSpriteRenderer;
					monsterAnimator.runtimeAnimatorController = GameManager.Instance.uiAnimations.dragonAnimator;
					parentPos = new Vector3(108, -40);
					parentScale = new Vector3(1.1f, 1.1f);
					NGUITools.SetActive(dragonFx, true);
					break;
				}
			}

			monsterRenderer.transform.localPosition = parentPos;
			monsterRenderer.transform.localScale = parentScale;
		}
	}

	public void SetLandmarkFX(TileSpriteType tileType)
	{
		// The group is activated and all its children cleared, then at most one landmark effect is
		// enabled; any other tile type leaves the group active but empty.
		NGUITools.SetActive(landmarkFX, true);
		NGUITools.SetActiveChildren(landmarkFX, false);

		switch (tileType)
		{
			case TileSpriteType.Landmark1:
				sherwoodForestFX.SetActive(true);
				break;
			case TileSpriteType.Landmark2:
				camelotFX.SetActive(true);
				break;
			case TileSpriteType.Landmark3:
				excaliburFX.SetActive(true);
				break;
			case TileSpriteType.Landmark4:
				stonehengeFX.SetActive(true);
				break;
		}
	}

	public void SetWonderSpriteAndFX(TileSpriteType tileType)
	{
		// The base tile sprite is disabled and the wonder sprite's parent container shows instead;
		// only Wonder1 sets sprite names, so other values keep the names from an earlier call.
		sprite.enabled = false;
		NGUITools.SetActive(wonderSprite.transform.parent.gameObject, true);

		switch (tileType)
		{
			case TileSpriteType.Wonder1:
			{
				wonderSprite.spriteName = "wonder";
				highlightSprite.spriteName = "wonder";
				break;
			}
		}

		// Enabled directly, without consulting isClickable, and scaled to 3.3 times;
		// SetWonderFXOff sets the scale back to 1.
		touchCollider.enabled = true;
		touchCollider.transform.localScale = new Vector3(3.3f, 3.3f);
	}

	/// <summary>
	/// Wonder only, turns off the objective counter and hides the FX
	/// </summary>
	public void SetWonderFXOff()
	{
		// Puts the collider back to unit scale and hides the wonder container and title sprite.
		touchCollider.transform.localScale = new Vector3(1f, 1f);
		NGUITools.SetActive(wonderSprite.transform.parent.gameObject, false);
		NGUITools.SetActive(wonderTitleSprite.gameObject, false);
	}

	/// <summary>
	/// Turns world tile shield indicator on/off
	/// </summary>
	/// <param name="isOn">Whether it should be on or off</param>
	public void SetShield (bool isOn)
	{
		// Uses GameObject.SetActive directly, and only when the current state differs from the
		// requested one.
		if (isOn)
		{
			if (!shieldSprite.cachedGameObject.activeSelf)
			{
				shieldSprite.cachedGameObject.SetActive(true);
			}
		}
		else
		{
			if (shieldSprite.cachedGameObject.activeSelf)
			{
				shieldSprite.cachedGameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Turns on the wonder's shield sprite
	/// </summary>
	/// <param name="isOn">Whether it should be on or off</param>
	public void SetWonderShield(bool isOn)
	{
		if (isOn)
		{
			if (!wonderShieldSprite.cachedGameObject.activeSelf)
			{
				wonderShieldSprite.cachedGameObject.SetActive(true);
			}
		}
		else
		{
			if (wonderShieldSprite.cachedGameObject.activeSelf)
			{
				wonderShieldSprite.cachedGameObject.SetActive(false);
			}
		}
	}

	public void SetFire(bool isOn)
	{
		// Turning off never creates the fire object; if it was never made, nothing happens.
		if (!isOn)
		{
			if (fireObject != null)
			{
				if (fireObject.activeSelf)
				{
					NGUITools.SetActive(fireObject, isOn);
				}
			}
		}
		else
		{
			// The first SetFire(true) instantiates the worldTileFire prefab as a child of the tile
			// sprite at firePosition and fireRotation; later calls reuse that object.
			if (fireObject == null)
			{
				fireObject = NGUITools.AddChild(sprite.gameObject, GameManager.Instance.uiComponents.worldTileFire);
				fireObject.transform.localPosition = firePosition;
				fireObject.transform.localEulerAngles = fireRotation;
			}

			if (fireObject != null)
			{
				if (!fireObject.activeSelf)
				{
					NGUITools.SetActive(fireObject, isOn);
				}
			}
		}
	}

	public void SetSmoke(bool isOn)
	{
		// Same lazy create-then-toggle pattern as SetFire, using the worldTileSmoke prefab and the
		// smoke offset and rotation.
		if (!isOn)
		{
			if (smokeObject != null)
			{
				if (smokeObject.activeSelf)
				{
					NGUITools.SetActive(smokeObject, isOn);
				}
			}
		}
		else
		{
			if (smokeObject == null)
			{
				smokeObject = NGUITools.AddChild(sprite.gameObject, GameManager.Instance.uiComponents.worldTileSmoke);
				smokeObject.transform.localPosition = smokePosition;
				smokeObject.transform.localEulerAngles = smokeRotation;
			}

			if (smokeObject != null)
			{
				if (!smokeObject.activeSelf)
				{
					NGUITools.SetActive(smokeObject, isOn);
				}
			}
		}
	}

	/// <summary>
	/// Shows and hides gather indicator sprites
	/// </summary>
	/// <param name="isOn">Whether it should be on or off</param>
	/// <param name="isAlliance">Whether it is a user or alliance march</param>
	/// <param name="isUser">Whether it is a user or enemy march</param>
	public void SetGatherIndicator (bool isOn, bool isAlliance = false, bool isUser = false)
	{
		if (isOn)
		{
			if (!gatherSprite.cachedGameObject.activeSelf)
			{
				NGUITools.SetActive(gatherSprite.cachedGameObject, true);
			}

			// isUser takes priority: any user march shows the user marker; otherwise isAlliance
			// picks the alliance marker, and neither flag picks the enemy marker. For example
			// (true, true, false) shows map_gathering_alliance and (true, false, false) shows
			// map_gathering_enemy.
			if (isAlliance)
			{
				if (isUser)
				{
					gatherSprite.spriteName = "map_gathering_user";
				}
				else
				{
					gatherSprite.spriteName = "map_gathering_alliance";
				}
			}
			else
			{
				if (isUser)
				{
					gatherSprite.spriteName = "map_gathering_user";
				}
				else
				{
					gatherSprite.spriteName = "map_gathering_enemy";
				}
			}
		}
		else
		{
			// Turning off keeps the last sprite name for the next time it is shown.
			if (gatherSprite.cachedGameObject.activeSelf)
			{
				NGUITools.SetActive(gatherSprite.cachedGameObject, false);
			}
		}
	}

	/// <summary>
	/// Turns on or off collision on tile
	/// </summary>
	/// <param name="isOn">Whether it should be on or off</param>
	public void SetBoxColliderState (bool isOn)
	{
		// Does nothing without a collider; for example after SetDisplayData(WonderMargin, ...)
		// isClickable is false, so SetBoxColliderState(true) still disables the collider.
		if (touchCollider != null)
		{
			touchCollider.enabled = isClickable && isOn;
		}
	}

	/// <summary>
	/// Sets tile sprite and name which also determines the tile type
	/// </summary>
	/// <param name="tileSpriteType">Tile type</param>
	/// <param name="depth">Depth of the sprite (leve that is rendered first/last)</param>
	public void SetDisplayData(TileSpriteType tileSpriteType, int depth, bool outlanderFlag = false)
	{
		// Cleared again only in the WonderMargin case, so each call restores clickability for
		// every other type; the collider itself changes only when SetBoxColliderState is next
		// called.
		isClickable = true;
		switch (tileSpriteType)
		{
			case TileSpriteType.Grass1:
				_tileType = TileType.Terrain;
				_spriteName = "map_grass_001";
				localizedName = ScriptLocalization.WorldMapTileGrass;
				break;
			case TileSpriteType.Grass2:
				_tileType = TileType.Terrain;
				_spriteName = "map_grass_002";
				localizedName = ScriptLocalization.WorldMapTileGrass;
				break;
			case TileSpriteType.Grass3:
				_tileType = TileType.Terrain;
				_spriteName = "map_grass_003";
				localizedName = ScriptLocalization.WorldMapTileGrass;
				break;
			case TileSpriteType.Forest1:
				_tileType = TileType.Terrain;
				_spriteName = "map_forest_001";
				localizedName = ScriptLocalization.WorldMapTileForest;
				break;
			case TileSpriteType.Forest2:
				_tileType = TileType.Terrain;
				_spriteName = "map_forest_002";
				localizedName = ScriptLocalization.WorldMapTileForest;
				break;
			case TileSpriteType.Swamp1:
				_tileType = TileType.Terrain;
				_spriteName = "map_swamp_001";
				localizedName = ScriptLocalization.WorldMapTileSwamp;
				break;
			case TileSpriteType.Hills1:
				_tileType = TileType.Terrain;
				_spriteName = "map_hills_001";
				localizedName = ScriptLocalization.WorldMapTileHills;
				break;
			case TileSpriteType.Hills2:
				_tileType = TileType.Terrain;
				_spriteName = "map_hills_002";
				localizedName = ScriptLocalization.WorldMapTileHills;
				break;
			case TileSpriteType.Mountain1:
				_tileType = TileType.Terrain;
				localizedName = ScriptLocalization.WorldMapTileMountain;
				_spriteName = "map_mountain_001";
				break;
			case TileSpriteType.Mountain2:
				_tileType = TileType.Terrain;
				_spriteName = "map_mountain_002";
				localizedName = ScriptLocalization.WorldMapTileMountain;
				break;
			// These count as WonderForest, not Terrain, so IsTerrain is false for them even though
			// they reuse the grass display name.
			case TileSpriteType.WarZoneForest1:
				_tileType = TileType.WonderForest;
				_spriteName = "map_wonderforest_001";
				localizedName = ScriptLocalization.WorldMapTileGrass;
				break;
			case TileSpriteType.WarZoneForest2:
				_tileType = TileType.WonderForest;
				_spriteName = "map_wonderforest_002";
				localizedName = ScriptLocalization.WorldMapTileGrass;
				break;
			case TileSpriteType.WarZoneForest3:
				_tileType = TileType.WonderForest;
				_spriteName = "map_wonderforest_003";
				localizedName = ScriptLocalization.WorldMapTileGrass;
				break;
			// outlanderFlag appends KVK only to castle sprite names; for example Castle3 with the
			// flag becomes map_castle_003KVK.
			case TileSpriteType.Castle1:
				_tileType = TileType.Castle;
				_spriteName = "map_castle_001" + (outlanderFlag ? "KVK" : "");
				localizedName = ScriptLocalization.Kingdom;
				break;
			case TileSpriteType.Castle2:
				_tileType = TileType.Castle;
				_spriteName = "map_castle_002" + (outlanderFlag ? "KVK" : "");
				localizedName = ScriptLocalization.Kingdom;
				break;
			case TileSpriteType.Castle3:
				_tileType = TileType.Castle;
				_spriteName = "map_castle_003" + (outlanderFlag ? "KVK" : "");
				localizedName = ScriptLocalization.Kingdom;
				break;
			case TileSpriteType.Castle4:
				_tileType = TileType.Castle;
				_spriteName = "map_castle_004" + (outlanderFlag ? "KVK" : "");
				localizedName = ScriptLocalization.Kingdom;
				break;
			case TileSpriteType.Castle5:
				_tileType = TileType.Castle;
				_spriteName = "map_castle_005" + (outlanderFlag ? "KVK" : "");
				localizedName = ScriptLocalization.Kingdom;
				break;
			case TileSpriteType.Castle6:
				_tileType = TileType.Castle;
				_spriteName = "map_castle_006" + (outlanderFlag ? "KVK" : "");
				localizedName = ScriptLocalization.Kingdom;
				break;
			case TileSpriteType.Castle7:
				_tileType = TileType.Castle;
				_spriteName = "map_castle_006" + (outlanderFlag ? "KVK" : "");
				localizedName = ScriptLocalization.Kingdom;
				break;
			case TileSpriteType.Stone:
				_tileType = TileType.Resource;
				_spriteName = "map_quarry";
				localizedName = ScriptLocalization.StoneResource;
				break;
			case TileSpriteType.Wood:
				_tileType = TileType.Resource;
				_spriteName = "map_lumber_camp";
				localizedName = ScriptLocalization.WoodResource;
				break;
			case TileSpriteType.Iron:
				_tileType = TileType.Resource;
				_spriteName = "map_iron_mine";
				localizedName = ScriptLocalization.IronResource;
				break;
			case TileSpriteType.Food:
				_tileType = TileType.Resource;
				_spriteName = "map_farm";
				localizedName = ScriptLocalization.FoodResource;
				break;
			case TileSpriteType.Silver:
				_tileType = TileType.Resource;
				_spriteName = "map_silver_mine";
				localizedName = ScriptLocalization.SilverResource;
				break;
			case TileSpriteType.GoldKvK:
				// GoldKvK counts as a Resource tile, so IsResource is true for it along with the
				// five basic resources.
				_tileType = TileType.Resource;
				_spriteName = "map_goldKVK";
				localizedName = ScriptLocalization.GoldMineBuildingName;
				break;
			// Monster tiles show the plain grass sprite; the monster itself is drawn by
			// SetMonster.
			case TileSpriteType.Monster:
				_tileType = TileType.Monster;
				_spriteName = "map_grass_001";
				localizedName = ScriptLocalization.WorldMapTileMonster;
				break;
			// Landmark cases also turn on their FX through SetLandmarkFX, so landmarkFX and the
			// four effect objects must be assigned.
			case TileSpriteType.Landmark1:
				_tileType = TileType.Landmark;
				_spriteName = "map_landmark_1";
				localizedName = ScriptLocalization.Kick;
				SetLandmarkFX(TileSpriteType.Landmark1);
				break;
			case TileSpriteType.Landmark2:
				_tileType = TileType.Landmark;
				_spriteName = "map_landmark_2";
				localizedName = ScriptLocalization.Kick;
				SetLandmarkFX(TileSpriteType.Landmark2);
				break;
			case TileSpriteType.Landmark3:
				_tileType = TileType.Landmark;
				_spriteName = "map_landmark_3";
				localizedName = ScriptLocalization.Kick;
				SetLandmarkFX(TileSpriteType.Landmark3);
				break;
			case TileSpriteType.Landmark4:
				_tileType = TileType.Landmark;
				_spriteName = "map_landmark_4";
				localizedName = ScriptLocalization.Kick;
				SetLandmarkFX(TileSpriteType.Landmark4);
				break;
			// Shows as grass and reports Terrain, but clears isClickable so SetBoxColliderState
			// keeps its collider off.
			case TileSpriteType.WonderMargin:
				isClickable = false;
				_tileType = TileType.Terrain;
				_spriteName = "map_grass_001";
				localizedName = ScriptLocalization.WorldMapTileGrass;
				break;
			// No sprite name is set here; SetWonderSpriteAndFX hides the base sprite and shows the
			// wonder sprites instead.
			case TileSpriteType.Wonder1:
				_tileType = TileType.Wonder;
				localizedName = ScriptLocalization.WorldMapTileGrass;
				SetWonderSpriteAndFX(tileSpriteType);
				break;
		}

		// Applied after the switch for every value, including ones without a case;
		// MakePixelPerfect resizes the sprite to the native size of the chosen atlas sprite.
		sprite.spriteName = _spriteName;
		sprite.depth = depth;
		sprite.MakePixelPerfect();
		// Stored last, so GetTileSpriteType returns the value as passed; for an alias that is the
		// numeric value it shares with its original member.
		_tileSpriteType = tileSpriteType;
	}

	/// <summary>
	/// Gets the current tile sprite type, which into what tile this is.
	/// </summary>
	/// <returns>Tile sprite type</returns>
	public TileSpriteType GetTileSpriteType()
	{
		return _tileSpriteType;
	}

	/// <summary>
	/// Gets the loalized tile name
	/// </summary>
	/// <returns>Tile name</returns>
	public string GetTileDisplayLocalizedNameString()
	{
		return localizedName;
	}

	public string GetSpriteName()
	{
		return _spriteName;
	}

	/// <summary>
	/// Is this tile a resource building?
	/// </summary>
	/// <returns>True if resource tile</returns>
	public bool IsResource()
	{

		if (_tileType == TileType.Resource)
		{
			return true;
		}

		return false;
	}

	public bool IsKingdom()
	{
		// Every Castle value, Castle1 through Castle7, maps to TileType.Castle and so counts as a
		// kingdom here.
		if (_tileType == TileType.Castle)
		{
			return true;
		}

		return false;
	}

	public bool IsTerrain()
	{
		// Terrain includes WonderMargin but not the WarZoneForest values.
		if (_tileType == TileType.Terrain)
		{
			return true;
		}

		return false;
	}

	public bool IsMonster()
	{
		if (_tileType == TileType.Monster)
		{
			return true;
		}

		return false;
	}

	public bool IsLandmark()
	{
		return _tileType == TileType.Landmark;
	}

	public bool IsWonder()
	{
		return _tileType == TileType.Wonder;
	}

	public bool IsWonderForest()
	{
		return _tileType == TileType.WonderForest;
	}
}
