/*
 * Fills the monster details popup on enable from the active tile's monster cache: a title with the
 * monster's name and level, the kingdom and coordinates, the reward slots and the attack button's
 * state. The attack button is hidden behind a message when the monster's level is more than one
 * above the last killed level. It is shown but disabled when the monster sits in a different
 * display kingdom from the user's position. The attack and copy buttons hand off to
 * MilitaryManager and GameManager.
 */
using I2.Loc;
using UnityEngine;

public class MonsterTileDetailsWindow : MonoBehaviour
{
    public UILabel titleLabel;

    public UILabel kingdomLabel;

    public UILabel coordinatesLabel;

    public UILabel monsterLevelNotReachedLabel;

    public UIScrollView scrollView;

    public UIButton attackButton;

    private MonsterCacheResource cacheResource;

    /// <summary>
    /// The first three slots always show XP, resources and the alliance gift. Item rewards start at
    /// index 3.
    /// </summary>
    public UIMonsterReward[] listOfRewards = new UIMonsterReward[4];

    void OnEnable()
    {
        if (GameManager.Instance.activeKingdomTile != null)
        {
            // Resets the scroll view to its centre before the content is refilled.
            scrollView.ResetPosition();
            scrollView.SetDragAmount(0.5f, 0.5f, false);

            cacheResource = GameManager.Instance.activeKingdomTile.cacheResource as MonsterCacheResource;
            if (cacheResource != null)
            {
                attackButton.isEnabled = true;
                int i = 0;

                var kingdomName = Game.Instance.Kingdoms.GetDisplayKingdomName(cacheResource.GridPosition);
                kingdomLabel.text = ScriptLocalization.Kingdom + ": " + kingdomName;
                coordinatesLabel.text = ScriptLocalization.KingdomCoord + " " + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(cacheResource.GridPosition);

                string title = ScriptLocalization.MonsterLevelTitlePopUp;
                title = title.Replace("{MONSTER}", cacheResource.Name).Replace("{LEVEL}", cacheResource.Level.ToString());

                titleLabel.text = title;
                i = 0;
                // Every slot is switched on first; item slots left unused are switched off again
                // further down.
                while (i < listOfRewards.Length)
                {
                    listOfRewards[i].gameObject.SetActive(true);
                    i++;
                }
                listOfRewards[0].Set(ScriptLocalization.XPResource, "xp_l");
                listOfRewards[1].Set(ScriptLocalization.Resources, "hidden_resource_l");
                listOfRewards[2].Set(ScriptLocalization.AllianceGift, "alliance_gift");
                i = 3;

                var monsterRewards = Game.Instance.Monsters.GetRewardsForLevel(cacheResource.Level);
                // Each reward id that resolves to a known Item fills the next free slot from index
                // 3 onward. Ids with no matching Item are skipped.
                foreach (int itemId in monsterRewards)
                {
                    Item item = Game.Instance.Items.GetItem(itemId.ToString());
                    if (item != null)
                    {
                        listOfRewards[i++].Set(item);
                    }
                }

                // When no reward item was found, i is still 3, so slot 3 is hidden.
                if (i < 4)
                {
                    for (int h = i; h < listOfRewards.Length; h++)
                    {
                        listOfRewards[h].gameObject.SetActive(false);
                    }
                }

                // The user may attack up to one level above the last kill. With a last kill at
                // level 4, levels up to 5 can be attacked. A level 6 monster hides the button and
                // shows the message with {LEVEL} set to 5.
                if (Game.Instance.Monsters.LastKilledMonsterLevel + 1 < cacheResource.Level)
                {
                    attackButton.gameObject.SetActive(false);
                    monsterLevelNotReachedLabel.gameObject.SetActive(true);
                    string txt = ScriptLocalization.Get("MonsterLevelNotReached");
                    txt = txt.Replace("{LEVEL}", (Game.Instance.Monsters.LastKilledMonsterLevel + 1).ToString());
                    if (I2.Loc.LocalizationManager.IsRight2Left)
                    {
                        // Right-to-left languages get the RTL fix applied after the placeholder is
                        // replaced.
                        txt = I2.Loc.LocalizationManager.ApplyRTLfix(txt);
                    }
                    monsterLevelNotReachedLabel.text = txt;
                }
                else
                {
                    attackButton.gameObject.SetActive(true);
                    monsterLevelNotReachedLabel.gameObject.SetActive(false);
                }
            }

            if (cacheResource == null)
            {
                return;
            }
            var monsterKingdomId = Game.Instance.Kingdoms.GetDisplayKingdomId(cacheResource.GridPosition);
            Vector2 userPosition = new Vector2(Game.Instance.User.X, Game.Instance.User.Y);
            // Both kingdom ids come from display coordinates: one from the monster's grid position
            // and one from the user's X and Y.
            bool isInsideUserKingdom = (monsterKingdomId == Game.Instance.Kingdoms.GetDisplayKingdomId(userPosition));
            // This check runs after the level check and takes priority over it: the button is
            // visible but disabled and the message is hidden.
            if (!isInsideUserKingdom)
            {
                attackButton.gameObject.SetActive(true);
                attackButton.isEnabled = false;
                monsterLevelNotReachedLabel.gameObject.SetActive(false);
            }
        }
    }

    public void ShowAttackSelectTroops()
    {
        MilitaryManager.ShowAttackWindow();
    }

    public void CopyCoordinates()
    {
        // Uses the cache captured by the last OnEnable.
        GameManager.Instance.CopyCoordinates(cacheResource.GridPosition);
    }
}
