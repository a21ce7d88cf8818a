using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using ResourceType = ResourcesTypes;


public class UITrainTroopsMenu : MonoBehaviour
{
    public TrainTroopsDisplay troops;
    [Header("Resources buttons")]
    public UIButton foodButton;
    public UIButton woodButton;
    public UIButton ironButton;
    public UIButton silverButton;
    public UIButton stoneButton;

    Troop selectedTroop;
    uint foodRequired = 0;
    uint stoneRequired = 0;
    uint woodRequired = 0;
    uint ironRequired = 0;
    uint silverRequired = 0;
    uint troopNumber = 0;
    ulong maxTroopsResources = 0;
    UIDragScrollView dragObject;
    private readonly Dictionary<GameObject, UIButton> addedResourceButtons = new Dictionary<GameObject, UIButton>();

    private uint maxTroops
    {
        get
        {
            return Math.Min(Game.Instance.TrainCapacity, (uint)maxTroopsResources);
        }
    }

    void Awake()
    {
        dragObject = GameManager.Instance.uiWindows.buildingDetails.GetComponentInChildren<UIDragScrollView>();
    }

    #region Resources
    public void ShowResourcesWindowForNotEnoughResources(int resourceType, int neededQuantity)
    {
        UIResourcesItemsAmount message = GameManager.Instance.uiWindows.resourcesItemsQuantity.gameObject.GetComponent<UIResourcesItemsAmount>();
        message.selectedResource = resourceType;
        message.selectedQuantity = (uint)neededQuantity;
        UIWindow.Show(GameManager.Instance.uiWindows.resourcesItemsQuantity, true);
    }

    public void AddButtonForNotEnoughResources(GameObject go, int resourceType, int quantityNeeded)
    {
        var sprite = go.GetComponent<UIWidget>();
        if (sprite != null)
        {
            UIButton uiButton;
            if (!addedResourceButtons.TryGetValue(sprite.gameObject, out uiButton) || uiButton == null)
            {
                var boxCollider = sprite.gameObject.AddComponent<BoxCollider>();
                uiButton = sprite.gameObject.AddComponent<UIButton>();
                sprite.gameObject.AddComponent<UIDragScrollView>();
                boxCollider.size = new Vector3(sprite.width, 60, 0);
                addedResourceButtons[sprite.gameObject] = uiButton;
            }
            var eventDelegate = new EventDelegate(this, "ShowResourcesWindowForNotEnoughResources");
            eventDelegate.parameters[0].value = resourceType;
            eventDelegate.parameters[1].value = quantityNeeded;
            EventDelegate.Set(uiButton.onClick, eventDelegate);
        }
    }
    #endregion Resources

    public void ShowTrainMenu()
    {
        GameObject go = UIButton.current.gameObject;

        if (UIBarracksWindow.troopMenuEntries.TryGetValue(go, out selectedTroop))
        {
            troops.name.text = selectedTroop.Name;
            troops.upkeep.text = I2.Loc.ScriptLocalization.Upkeep + ": [" + Utils.ColorToHex(Color.red) + "] -" + selectedTroop.Upkeep + "[-]";
            troops.type.text = I2.Loc.ScriptLocalization.TroopsType + ": " + selectedTroop.TypeName;
            troops.trainDuration.text = Utils.FormatTime(Game.Instance.Bonuses.GetTrainingRealTime((int)(this.maxTroops * selectedTroop.TimeNeededToTrain)));
            troops.amount.value = Utils.FormatNumber(this.maxTroops);

            troops.amountSlider.value = 1f;
            troops.amountSlider.ForceUpdate();

            troops.troopIcon.spriteName = "troop_tier_" + selectedTroop.Tier + "_" + selectedTroop.Type;

            troops.troopStrong.text = I2.Loc.ScriptLocalization.TroopsStrongPoints + ": [" + Utils.ColorToHex(Color.green) + "]";
            troops.troopWeak.text = I2.Loc.ScriptLocalization.TroopsWeakPoints + ": [" + Utils.ColorToHex(Color.red) + "]";

            foreach (string s in Game.Instance.TroopStrongAgainst[(int)selectedTroop.Type])
            {
                troops.troopStrong.text += s;
            }
            foreach (string s in Game.Instance.TroopWeakAgainst[(int)selectedTroop.Type])
            {
                troops.troopWeak.text += s;
            }

            // Resources
            SimpleJson.JSONNode resources = selectedTroop.ResourcesNeededToTrain;
            this.foodRequired = this.woodRequired = this.ironRequired = this.stoneRequired = this.silverRequired = 0;

            NGUITools.SetActiveChildren(this.troops.resourceGrid, false);
            if (resources.TryGetValue("food", out _))
            {
                this.foodRequired = ConvertJson.ToUInt32(resources["food"]);
                NGUITools.SetActive(troops.foodResourceAmount.cachedTransform.parent.gameObject, true);
            }
            if (resources.TryGetValue("wood", out _))
            {
                this.woodRequired = ConvertJson.ToUInt32(resources["wood"]);
                NGUITools.SetActive(troops.woodResourceAmount.cachedTransform.parent.gameObject, true);
            }
            if (resources.TryGetValue("iron", out _))
            {
                this.ironRequired = ConvertJson.ToUInt32(resources["iron"]);
                NGUITools.SetActive(troops.ironResourceAmount.cachedTransform.parent.gameObject, true);
            }
            if (resources.TryGetValue("stone", out _))
            {
                this.stoneRequired = ConvertJson.ToUInt32(resources["stone"]);
                NGUITools.SetActive(troops.stoneResourceAmount.cachedTransform.parent.gameObject, true);
            }
            if (resources.TryGetValue("silver", out _))
            {
                this.silverRequired = ConvertJson.ToUInt32(resources["silver"]);
                NGUITools.SetActive(troops.silverResourceAmount.cachedTransform.parent.gameObject, true);
            }

            GetMaxTroopsResources();
            SetRequirements();
            this.troops.resourceGrid.GetComponent<UIGrid>().repositionNow = true;
            this.troops.resourceGrid.GetComponent<UIGrid>().Reposition();
            MetricsManagerHandler.Log_ActionCityView(new string[] { "Train", "Open Train Window" });
        }
        NGUITools.SetActive(gameObject, !gameObject.activeSelf);
        this.troops.resourceGrid.GetComponent<UIGrid>().repositionNow = true;
        this.troops.resourceGrid.GetComponent<UIGrid>().Reposition();
    }

    public void LessTroops()
    {
        troops.amountSlider.value -= 1f / (float)maxTroops;
    }

    public void MoreTroops()
    {
        troops.amountSlider.value += 1f / (float)maxTroops;
    }

    public void GetMaxTroopsResources()
    {
        ulong[] maxTroopsResources = new ulong[5];
        ulong maxTroopsFood = 0;
        ulong maxTroopsWood = 0;
        ulong maxTroopsIron = 0;
        ulong maxTroopsStone = 0;
        ulong maxTroopsSilver = 0;

        if (foodRequired > 0)
        {
            maxTroopsFood = Game.Instance.getResource(ResourceType.FOOD).Amount / foodRequired;
            maxTroopsFood = (ulong)Mathf.Max(maxTroopsFood, 1);
            maxTroopsResources[0] = maxTroopsFood;
        }

        if (woodRequired > 0)
        {
            maxTroopsWood = Game.Instance.getResource(ResourceType.WOOD).Amount / woodRequired;
            maxTroopsWood = (ulong)Mathf.Max(maxTroopsWood, 1);
            maxTroopsResources[1] = maxTroopsWood;
        }

        if (ironRequired > 0)
        {
            maxTroopsIron = Game.Instance.getResource(ResourceType.IRON).Amount / ironRequired;
            maxTroopsIron = (ulong)Mathf.Max(maxTroopsIron, 1);
            maxTroopsResources[2] = maxTroopsIron;
        }

        if (stoneRequired > 0)
        {
            maxTroopsStone = Game.Instance.getResource(ResourceType.STONE).Amount / stoneRequired;
            maxTroopsStone = (ulong)Mathf.Max(maxTroopsStone, 1);
            maxTroopsResources[3] = maxTroopsStone;
        }

        if (silverRequired > 0)
        {
            maxTroopsSilver = Game.Instance.getResource(ResourceType.SILVER).Amount / silverRequired;
            maxTroopsSilver = (ulong)Mathf.Max(maxTroopsSilver, 1);
            maxTroopsResources[4] = maxTroopsSilver;
        }
        
        this.maxTroopsResources = maxTroopsResources.Where(el => el != 0).Min();
    }

    public void SetRequirements()
    {
        float f = UIScrollBar.current != null ? Mathf.Lerp(0f, (float)this.maxTroops, UIScrollBar.current.value) : this.maxTroops;
        this.troopNumber = Convert.ToUInt32(f);
        troops.trainDuration.text = Utils.FormatTime(Game.Instance.Bonuses.GetTrainingRealTime((int)(this.troopNumber * selectedTroop.TimeNeededToTrain)));
        troops.amount.value = Utils.FormatNumber(this.troopNumber);
        troops.upkeep.text = I2.Loc.ScriptLocalization.Upkeep + ": [" + Utils.ColorToHex(Color.red) + "] -" + Utils.FormatNumber(this.troopNumber * selectedTroop.Upkeep) + "[-]";
        UpdateResources();

        bool access = CheckIfResourcesAreEnoughForTrain();
        if (access == true)
        {
            troops.trainButton.isEnabled = true;
        }
        else
        {
            troops.trainButton.isEnabled = false;
        }
    }

    public void UpdateResources()
    {
        troops.foodResourceAmount.text = Utils.FormatNumberKilo(foodRequired * this.troopNumber) + "/" + Utils.FormatNumberKilo(Game.Instance.getResource(ResourceType.FOOD).Amount);
        troops.woodResourceAmount.text = Utils.FormatNumberKilo(woodRequired * this.troopNumber) + "/" + Utils.FormatNumberKilo(Game.Instance.getResource(ResourceType.WOOD).Amount);
        troops.ironResourceAmount.text = Utils.FormatNumberKilo(ironRequired * this.troopNumber) + "/" + Utils.FormatNumberKilo(Game.Instance.getResource(ResourceType.IRON).Amount);
        troops.stoneResourceAmount.text = Utils.FormatNumberKilo(stoneRequired * this.troopNumber) + "/" + Utils.FormatNumberKilo(Game.Instance.getResource(ResourceType.STONE).Amount);
        troops.silverResourceAmount.text = Utils.FormatNumberKilo(silverRequired * this.troopNumber) + "/" + Utils.FormatNumberKilo(Game.Instance.getResource(ResourceType.SILVER).Amount);

        UpdateResourceLabelColors();
    }
    public void UpdateResourceLabelColors()
    {
        if (foodRequired * this.troopNumber > Game.Instance.getResource(ResourceType.FOOD).Amount) troops.foodResourceAmount.color = Color.red;
        else troops.foodResourceAmount.color = Color.green;
        if (woodRequired * this.troopNumber > Game.Instance.getResource(ResourceType.WOOD).Amount) troops.woodResourceAmount.color = Color.red;
        else troops.woodResourceAmount.color = Color.green;
        if (ironRequired * this.troopNumber > Game.Instance.getResource(ResourceType.IRON).Amount) troops.ironResourceAmount.color = Color.red;
        else troops.ironResourceAmount.color = Color.green;
        if (stoneRequired * this.troopNumber > Game.Instance.getResource(ResourceType.STONE).Amount) troops.stoneResourceAmount.color = Color.red;
        else troops.stoneResourceAmount.color = Color.green;
        if (silverRequired * this.troopNumber > Game.Instance.getResource(ResourceType.SILVER).Amount) troops.silverResourceAmount.color = Color.red;
        else troops.silverResourceAmount.color = Color.green;
    }

    public bool CheckIfResourcesAreEnoughForTrain()
    {
        if (foodRequired * this.troopNumber > Game.Instance.getResource(ResourceType.FOOD).Amount)
        {
            AddButtonForNotEnoughResources(foodButton.gameObject, (int)ResourceType.FOOD, (int)(foodRequired * this.troopNumber));
            return false;
        }
        if (woodRequired * this.troopNumber > Game.Instance.getResource(ResourceType.WOOD).Amount)
        {
            AddButtonForNotEnoughResources(woodButton.gameObject, (int)ResourceType.WOOD, (int)(woodRequired * this.troopNumber));
            return false;
        }
        if (ironRequired * this.troopNumber > Game.Instance.getResource(ResourceType.IRON).Amount)
        {
            AddButtonForNotEnoughResources(ironButton.gameObject, (int)ResourceType.IRON, (int)(ironRequired * this.troopNumber));
            return false;
        }
        if (stoneRequired * this.troopNumber > Game.Instance.getResource(ResourceType.STONE).Amount)
        {
            AddButtonForNotEnoughResources(stoneButton.gameObject, (int)ResourceType.STONE, (int)(stoneRequired * this.troopNumber));
            return false;
        }
        if (silverRequired * this.troopNumber > Game.Instance.getResource(ResourceType.SILVER).Amount)
        {
            AddButtonForNotEnoughResources(silverButton.gameObject, (int)ResourceType.SILVER, (int)(silverRequired * this.troopNumber));
            return false;
        }
        return true;
    }

    public void StartTrain()
    {
        if (troops.trainButton.isEnabled)
        {
            if (GameManager.isTrainingTroopsInProgress == true)
            {
                GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
                   () =>
                   {
                       if (GameManager.Instance.uiScripts.uiBarracks.timerDisplay != null && GameManager.Instance.uiScripts.uiBarracks.timerDisplay.QueueTimer != null)
                       {
                           UISpeedUpItems.timerPressed = GameManager.Instance.uiScripts.uiBarracks.timerDisplay.QueueTimer;
                           UIWindow.ShowClean(GameManager.Instance.uiWindows.speedUpItems, true);
                       }
                       else
                           GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                   },
                   GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal,
                   I2.Loc.ScriptLocalization.TrainingInProgress,
                   I2.Loc.ScriptLocalization.TrainInProgressSpeedUpCurrentTrain, false);

                GameManager.Instance.uiModals.generalModalWithConfirmation.CustomizeForSpeedUp();
                UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f, true);
                NGUITools.SetActive(gameObject, !gameObject.activeSelf);
            }
            else
            {
                GameManager.Instance.StartTrain(selectedTroop.Tier, selectedTroop.Type, this.troopNumber);
            }
        }
    }

    public void CheckSliderInput()
    {
        var value = UIInput.current.value;
        value = NGUIText.StripSymbols(value);
        if (string.IsNullOrEmpty(value) == false)
        {
            float val;
            if (float.TryParse(value, out val))
            {
                if (val == 0)
                {
                    UIInput.current.value = "1";
                    return;
                }

                if (val > maxTroops)
                {
                    UIInput.current.value = maxTroops.ToString();
                }
            }
            else
            {
                UIInput.current.value = "1";
            }
        }
    }

    public void SetSliderInput()
    {
        EventDelegate.Remove(this.troops.amount.onChange, this.CheckSliderInput);
        if (string.IsNullOrEmpty(troops.amount.value) == false && float.Parse(troops.amount.value) != 0)
        {
            troops.amountSlider.value = (float)Math.Round((decimal)(float.Parse(troops.amount.value) / maxTroops), 6);
        }
        else
        {
            troops.amountSlider.value = 1;
        }
        EventDelegate.Add(this.troops.amount.onChange, this.CheckSliderInput);
    }

    public void ShowTroopStats()
    {
        GameManager.Instance.uiModals.troopStats.SetTroop(selectedTroop);
        UIModal.Instance.Show(GameManager.Instance.uiModals.troopStats.gameObject, 0f);
    }

    private IEnumerator Check()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            yield return new WaitForEndOfFrame();
            UpdateResources();
            bool access = CheckIfResourcesAreEnoughForTrain();
            if (access == true)
            {
                troops.trainButton.isEnabled = true;
            }
            else
            {
                troops.trainButton.isEnabled = false;
            }
        }
    }

    void Start()
    {
        EventDelegate.Add(this.troops.amountSlider.onChange, this.SetRequirements);
        EventDelegate.Add(this.troops.amount.onChange, this.CheckSliderInput);
        EventDelegate.Add(this.troops.amount.onSubmit, this.SetSliderInput);
    }

    void OnEnable()
    {
        if (dragObject != null) dragObject.enabled = false;
        StartCoroutine("Check");
    }

    void OnDisable()
    {
        if (dragObject != null) dragObject.enabled = true;
        StopCoroutine("Check");
    }
}
