/*
 * Adjusts the NGUI widgets on this object for right-to-left languages, and does nothing when I2
 * Localization reports a left-to-right language. Awake checks which of UILabel, UISprite,
 * UITexture and UI2DSprite are present, then acts on the inspector flags and enums. It can mirror
 * the object by setting its world Y rotation to -180, set a label's world Y rotation back to 0,
 * change label alignment or pivot, hide a sprite, or swap a sprite's anchors. Anchor updates are
 * set to every frame and then, one second later, set back to on-enable by a coroutine. OnEnable
 * sets the label rotation again each time the object is re-enabled.
 */
using System.Collections;
using UnityEngine;

public class ArabicHelper : MonoBehaviour
{
    [Header("What lies below is horrible and I'm sorry")]
    [Header("Used to hide UISPrite")]
    public bool shouldHideSprite;

    [Header("Update anchors and set them to onEnable ( UILabel and UISprite )")]
    public bool shouldUpdateAnchors;

    [Header("Revert UILabel to original layout")]
    public bool shouldFixRTL;

    [Header("Used to switch left & right anchors for UISprite")]
    public bool shouldSwitchAnchors;

    [Header("Set Alignment / Pivot for UILabel")]
    public Options options;

    [Header("Set Direction of Alignment / Pivot for UILabel")]
    public Direction direction;

    public enum Direction
    {
        NotSet,
        Left,
        Center,
        Right
    }

    public enum Options
    {
        None,
        ShouldChangePivot,
        ShouldChangeAlignment
    }

    // defaults
    public int leftAnchor = -34;
    /// <summary>
    /// Both offsets are used only by SwitchAnchors, and only when shouldSwitchAnchors is set.
    /// </summary>
    public int rightAnchor = 61;

    /// <summary>
    /// One shared one-second wait object, reused by both anchor coroutines instead of creating a
    /// new one for each yield.
    /// </summary>
    WaitForSeconds waitForSeconds = new WaitForSeconds(1f);

    void Awake()
    {
        var uiLabel = GetComponent<UILabel>();
        var uiSprite = GetComponent<UISprite>();
        var uiTexture = GetComponent<UITexture>();
        var uiSpriteTwoD = GetComponent<UI2DSprite>();

        var isLabel = uiLabel != null;
        var isSprite = uiSprite != null;
        var isTexture = uiTexture != null;
        var isSpriteTwoD = uiSpriteTwoD != null;

        // Everything below runs only for right-to-left languages and only once, since Awake is not
        // repeated; OnEnable handles re-enabling.
        if (I2.Loc.LocalizationManager.IsRight2Left)
        {
            if (isLabel)
            {
                if (shouldUpdateAnchors)
                {
                    uiLabel.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
                    SetAnchorsToEnable(uiLabel);
                }

                // options holds one value, so only one of alignment or pivot can change; with
                // direction NotSet neither changes, even when an option is chosen.
                if (options == Options.ShouldChangeAlignment && direction != Direction.NotSet)
                {
                    FixLabelAlignment(uiLabel);
                }
                if (options == Options.ShouldChangePivot && direction != Direction.NotSet)
                {
                    FixLabelPivot(uiLabel);
                }

                // Runs after any alignment or pivot change, so the label ends with world Y
                // rotation 0 whatever its parents' rotation.
                if (shouldFixRTL)
                {
                    FixRTLIfNecesary(uiLabel);
                }
            }

            if (isSprite)
            {
                if (shouldHideSprite)
                {
                    NGUITools.SetActive(uiSprite.gameObject, false);
                }

                // The two flags choose between mirroring the sprite and moving it by anchors; a
                // sprite with switched anchors is not mirrored.
                if (!shouldSwitchAnchors)
                {
                    FixSpriteRTL(uiSprite);
                }

                if (shouldUpdateAnchors)
                {
                    uiSprite.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
                    SetAnchorsToEnable(uiSprite);
                }
            }

            if (shouldSwitchAnchors)
            {
                SwitchAnchors(uiSprite);
            }

            if (isTexture)
            {
                FixTextureRTL(uiTexture);
            }

            if (isSpriteTwoD)
            {
                FixUI2DSprite(uiSpriteTwoD);
            }
        }
    }

    void OnEnable()
    {
        if (shouldFixRTL && I2.Loc.LocalizationManager.IsRight2Left)
        {
            var uiLabel = GetComponent<UILabel>();
            var isLabel = uiLabel != null;

            if (isLabel)
            {
                FixRTLIfNecesary(uiLabel);
            }
        }
    }

    void FixLabelAlignment(UILabel label)
    {
        label.updateAnchors = UIRect.AnchorUpdate.OnUpdate;

        if (direction == Direction.Left)
        {
            label.alignment = NGUIText.Alignment.Left;
        }
        else if (direction == Direction.Right)
        {
            label.alignment = NGUIText.Alignment.Right;
        }
        else
        {
            label.alignment = NGUIText.Alignment.Center;
        }
    }

    void FixLabelPivot(UILabel label)
    {
        label.updateAnchors = UIRect.AnchorUpdate.OnUpdate;

        if (direction == Direction.Left)
        {
            label.pivot = UIWidget.Pivot.Left;
        }
        else if (direction == Direction.Right)
        {
            label.pivot = UIWidget.Pivot.Right;
        }
        else
        {
            label.pivot = UIWidget.Pivot.Center;
        }
    }

    void FixSpriteRTL(UISprite sprite)
    {
        // Keeps the X and Z Euler angles and forces world Y to -180; the sprite argument is not
        // read, because the transform used is this object's own.
        Vector3 eulerAngles = transform.rotation.eulerAngles;
        eulerAngles.y = -180;
        transform.rotation = Quaternion.Euler(eulerAngles);
    }

    void FixTextureRTL(UITexture texture)
    {
        // Same mirroring as FixSpriteRTL, applied to this object's transform.
        Vector3 eulerAngles = transform.rotation.eulerAngles;
        eulerAngles.y = -180;
        transform.rotation = Quaternion.Euler(eulerAngles);
    }

    void FixUI2DSprite(UI2DSprite sprite)
    {
        Vector3 eulerAngles = transform.rotation.eulerAngles;
        eulerAngles.y = -180;
        transform.rotation = Quaternion.Euler(eulerAngles);
    }

    void FixRTLIfNecesary(UILabel label)
    {
        // Works on world rotation, so Y 0 cancels both a mirror set on this object and one
        // inherited from a mirrored parent.
        var eulerAngles = label.transform.rotation.eulerAngles;
        eulerAngles.y = 0;
        label.transform.rotation = Quaternion.Euler(eulerAngles);
    }

    void SetAnchorsToEnable(UILabel label)
    {
        StartCoroutine(ISetAnchorsToEnable(label));
    }

    IEnumerator ISetAnchorsToEnable(UILabel label)
    {
        // Realigns at once while updateAnchors is OnUpdate, keeps anchoring every frame for one
        // second while the layout settles, then switches to OnEnable so the label stops
        // recalculating each frame.
        label.ResetAndUpdateAnchors();

        yield return waitForSeconds;

        label.updateAnchors = UIRect.AnchorUpdate.OnEnable;
    }

    void SetAnchorsToEnable(UISprite sprite)
    {
        StartCoroutine(ISetAnchorsToEnable(sprite));
    }

    IEnumerator ISetAnchorsToEnable(UISprite sprite)
    {
        // Same one-second sequence as the label version, for a sprite.
        sprite.ResetAndUpdateAnchors();

        yield return waitForSeconds;

        sprite.updateAnchors = UIRect.AnchorUpdate.OnEnable;
    }

    void SwitchAnchors(UISprite sprite)
    {
        // The left edge is now measured from the anchor target's right side (relative 1) and the
        // right edge from its left side (relative 0); for example, leftAnchor -34 puts the left
        // edge 34 units inside the target's right edge.
        sprite.leftAnchor.relative = 1;
        sprite.leftAnchor.absolute = leftAnchor;
        sprite.rightAnchor.relative = 0;
        sprite.rightAnchor.absolute = rightAnchor;

        // Reapplies the anchors at once so the new edges take effect now.
        sprite.ResetAndUpdateAnchors();
    }
}
