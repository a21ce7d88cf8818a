using UnityEngine;

/// <summary>
/// Contains all logic for the  incoming marches button UI component
/// </summary>
public class UIIncomingMarchesButton : MonoBehaviour
{
    // === GUI Elements ===
    public UISprite             icon;
    public UISprite             glow;
    public UISprite             sideIndicator;
    public GameObject           dangerIndicator;
    
    /// <summary>
    /// Subscribes to events and refresh view
    /// </summary>
    public void OnEnable()
    {
        GameManager.UpdateIncomingMarches += UpdateView;
        UpdateView();

        int WatchtowerTileId = Game.Instance.GetWatchtowerTileId();
        if (GameManager.cityTiles[WatchtowerTileId] != null)
        {
            GameManager.cityTiles[WatchtowerTileId].transform.Find("Watchtower FX").gameObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// Un-subscribes to events
    /// </summary>
    public void OnDisable()
    {
        GameManager.UpdateIncomingMarches -= UpdateView;

        int WatchtowerTileId = Game.Instance.GetWatchtowerTileId();
        if (GameManager.cityTiles[WatchtowerTileId] != null)
        {
            GameManager.cityTiles[WatchtowerTileId].transform.Find("Watchtower FX").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Updates view
    /// </summary>
    public void UpdateView()
    {
        // deactivate if no player marches at the moment
        if (GameManager.Instance.PlayerIncomingMarches.Count == 0)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            // check if the player has any attacking marches
            bool hasAttack = false;

            // check if player has any incoming spy marches
            bool hasScouting = false;

            // check if the player has any trade marches
            bool hasTrade = false;

            // check if the player has any reinforcement marches
            bool hasReinforcement = false;

            // check if the player has any rally marches
            bool hasRally = false;

            // check if the player has any rally join marches
            bool hasRallyJoin = false;

            // loop though player's incoming marches
            foreach (IncomingMarch incomingMarch in GameManager.Instance.PlayerIncomingMarches)
            {
                if (incomingMarch.MarchType == March.Type.Rally)
                {
                    hasRally = true;
                }
                else if (incomingMarch.MarchType == March.Type.Attack)
                {
                    hasAttack = true;
                }

                if (incomingMarch.MarchType == March.Type.Scout)
                    hasScouting = true;
                
                if (incomingMarch.MarchType == March.Type.Reinforce)
                    hasReinforcement = true;

                if (incomingMarch.MarchType == March.Type.RallyJoin)
                    hasRallyJoin = true;

                if (incomingMarch.MarchType == March.Type.Trade)
                    hasTrade = true;
            }

            sideIndicator.gameObject.SetActive(hasReinforcement || hasTrade);

            if (hasRally)
            {
                icon.spriteName = "watchtower_offensive_rally_icon";  
                glow.spriteName = "round_red_transparent";
            }
            else if (hasAttack)
            {
                icon.spriteName = "watchtower_attack_icon";
                glow.spriteName = "round_red_transparent";
            }
            else if (hasScouting)
            {
                icon.spriteName = "scout_icon";
                glow.spriteName = "round_red_transparent";
            }
            else if (hasReinforcement)
            {
                icon.spriteName = "watchtower_reinforcements";
                glow.spriteName = "round_blue_transparent";
                sideIndicator.spriteName = "watchtower_safe_indicator";
            }
            else if (hasRallyJoin)
            {
                icon.spriteName = "watchtower_defensive_rally_icon";
                glow.spriteName = "round_blue_transparent";
            }
            else if (hasTrade)
            {
                icon.spriteName = "watchtower_trade_icon";
                sideIndicator.spriteName = "watchtower_resource_indicator";
                glow.spriteName = "round_green_transparent";
            }
            
            // activating danger indicator GameObject if player has any hostile incoming marches

            bool SetDangerIndicator = hasRally || hasAttack || hasScouting;
            dangerIndicator.SetActive(SetDangerIndicator);
        }
    }

    /// <summary>
    /// Handles click
    /// </summary>
    public void OnClick()
    {
        int WatchtowerTileId = Game.Instance.GetWatchtowerTileId();

        if (WatchtowerTileId != -1)
        {
            GameManager.activeTileId = WatchtowerTileId;
            
            UIWindow.Show(GameManager.Instance.uiWindows.buildingDetails);
        }
    }
}
