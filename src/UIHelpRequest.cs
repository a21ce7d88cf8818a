/*
 * Shows one alliance help request built from a JSON record and lets the player answer it. Set
 * reads the requester, the request type, the level, the target object and the help counts, then
 * builds the localized description and the progress bar. The row is renamed "1" for the player's
 * own request and "2" otherwise, which ranks it under the view's alphabetic grid sorting. HelpUser
 * sends the cached record, removes the row and the matching entry from the game's request list,
 * and then destroys itself.
 */
using UnityEngine;
using I2.Loc;
using SimpleJson;
using System.Linq;

public class UIHelpRequest : MonoBehaviour {

    public UILabel userName;
    public UILabel helpRequestDetailsLabel;
    public UIProgressBar progressBar;
    public UILabel progressBarLabel;
    public UIButton helpButton;

    private enum HelpRequestType
    {
        None,
        Building,
        Research,
        Heal,
        Equipment,
        Supply

    };

    private HelpRequestType _helpReqType;
    private int helpReceived;
    /// <summary>
    /// Keeps the default of 5 when the record has no helps_requested key.
    /// </summary>
    private int helpMax = 5; //Default helpMax
    public int userId;
    private int level;
    private string helpObjectName = string.Empty;
    private string localizedDescription = string.Empty;
    /// <summary>
    /// Kept so HelpUser can send the exact record back and remove it from the game's list.
    /// </summary>
    private JSONNode cachedObj;
    private UIGrid parentGrid;

    public void Set(JSONNode json, UIGrid parentGrid)
    {
        this.parentGrid = parentGrid;
        cachedObj = json;

        object d;
        if(json.TryGetValue("userId", out d)) {
            userId = ConvertJson.ToInt32(d);
        }

        if(json.TryGetValue("playerName", out d)) {
            userName.text = ConvertJson.ToString(d);
        }

        if(json.TryGetValue("type", out d)) {
            string type = ConvertJson.ToString(d);

            // Each known type picks a description template containing placeholders that are filled
            // in below. A type that matches nothing leaves the type as None and the description
            // empty.
            if (type == "research") {
                localizedDescription = ScriptLocalization.HelpRequestResearch;
                _helpReqType = HelpRequestType.Research;
            }
            else if(type == "healTroops") {
                localizedDescription = ScriptLocalization.HelpRequestHeal;
                _helpReqType = HelpRequestType.Heal;
            }
            else if(type == "upgradeEquipment") {
                localizedDescription = ScriptLocalization.HelpRequestEquipmentUpgrade;
                _helpReqType = HelpRequestType.Equipment;
            }
            else if(type == "upgradeSupply") {
                localizedDescription = ScriptLocalization.HelpRequestSuppliesUpgrade;
                _helpReqType = HelpRequestType.Supply;
            }
            else {
                // Building requests are named per builder slot without a suffix for the first one.
                // With 3 builders the names "upgrade", "upgrade2" and "upgrade3" are accepted.
                for(int i = 1; i < Game.Instance.NrOfBuilders + 1; i++) {
                    string appendValue = i == 1 ? string.Empty : i.ToString();
                    if(type == "upgrade"+appendValue) {
                        _helpReqType = HelpRequestType.Building;
                        localizedDescription = ScriptLocalization.HelpRequestBuilding;
                    }
                }
            }
        }

        if(json.TryGetValue("level", out d)) {
            level = ConvertJson.ToInt32(d);
        }

        if(json.TryGetValue("what", out d)) {
            int what = ConvertJson.ToInt32(d);
            // The meaning of "what" depends on the type. It is an index into a name table for
            // buildings and research, an equipment id for equipment, and a suffix of the supply
            // localization key for supplies.
            if(_helpReqType == HelpRequestType.Building) {
                helpObjectName = BuildingsTypes.names[what];
                localizedDescription = localizedDescription.Replace("{Building}", helpObjectName);
            }
            else if(_helpReqType == HelpRequestType.Research) {
                helpObjectName = ResearchTypes.names[what];
                localizedDescription = localizedDescription.Replace("{Research}", helpObjectName);
            }
            else if(_helpReqType == HelpRequestType.Equipment) {
                EquipmentItemDefinition itemDefinition = Game.Instance.AvailableEquipmentItems.First(x => x.EquipmentId == what);
                // The group id is the key of the first EquipmentGroups entry whose value equals
                // the item's group. The localization key is then built from the item type followed
                // by that id.
                int itemGroupId = HeroEquipmentState.EquipmentGroups.FirstOrDefault(x => x.Value == itemDefinition.ItemGroup).Key;
                localizedDescription = localizedDescription.Replace("{Equipment}", ScriptLocalization.Get("Equipment_" + itemDefinition.ItemType + itemGroupId).Replace("{Level}", Utils.FormatNumber(level)));
            }
            else if(_helpReqType == HelpRequestType.Supply) {
                localizedDescription = localizedDescription.Replace("{Supply}", ScriptLocalization.Get(string.Format("SupplyItem{0}", what)).Replace("{Level}", Utils.FormatNumber(level)));
            }
        }

        // Any {Level} placeholder still left in the template is filled with the raw level.
        localizedDescription = localizedDescription.Replace("{Level}", level.ToString());

        helpRequestDetailsLabel.text = localizedDescription;

        if(json.TryGetValue("helps_received", out d)) {
            helpReceived = ConvertJson.ToInt32(d);
        }

        if(json.TryGetValue("helps_requested", out d)) {
            helpMax = ConvertJson.ToInt32(d);
        }

        progressBarLabel.text = "Help received : " + helpReceived + "/" + helpMax;
        // With 2 of 5 helps received the bar sits at 0.4.
        progressBar.value = (float)helpReceived / (float)helpMax;

        // The player cannot help themselves, so the button is hidden on their own request. The
        // name "1" sorts it ahead of other players' rows, which are named "2".
        if(userId == Game.Instance.User.Id) {
            helpButton.gameObject.SetActive(false);
            name = "1";
        } else {
            name = "2";
        }
    }

    public void HelpUser()
    {
        // The single record is wrapped in an array, the same form HelpAllUsers passes with the
        // full list.
        var arr = new JSONArray();
        arr.Add(cachedObj);
        GameManager.Instance.HelpUsers(arr);

        parentGrid.RemoveChild(transform);
        parentGrid.repositionNow = true;
        parentGrid.Reposition();

        var ariaHelpRequests = Game.Instance.getHelpRequests();
        // The stored request list is edited and written back so later rebuilds of the view no
        // longer include this request.
        ariaHelpRequests.Remove(cachedObj);
        Game.Instance.setHelpsRequested(ariaHelpRequests);

        // Once the last request is answered, the help-all button is hidden and the empty-list
        // placeholder is shown.
        if(ariaHelpRequests.Count == 0) {
            GameManager.Instance.uiComponents.helpAllButton.SetActive(false);
            GameManager.Instance.uiScripts.uiHelpRequestView.NoUsersToHelpContainer.SetActive(true);
        }
        Destroy(gameObject);
    }
}
