/*
 * Holds the onboarding tutorials and quest guides and records which guide is active. Each
 * SetQuestGuide overload marks one guide as current. It then passes that guide the target tile
 * plus the building, the troop type and tier, or the research the guide points at.
 */
using System;
using UnityEngine;

public class UIOnboardingHolder : MonoBehaviour {
    [ReadOnly]
    public UIOnboarding curentOnboarding;
    [ReadOnly]
    public UIQuestGuide currentGuide;
    public UIOnboarding onboardingTutorial;
    public UIOnboarding train;
    public UIOnboarding research;
    public UIQuestGuide buildGuide;
    public UIQuestGuide upgradeGuide;
    public UIQuestGuide trainGuide;
    public UIQuestGuide researchGuide;
    public UIQuestGuide speedUpGuide;

    public void SetCurrentOnboarding() {
        this.curentOnboarding = this.onboardingTutorial;
    }

    /// <summary>
    /// Does nothing in the kingdom view. Guide types other than Build, Upgrade and SpeedUp leave
    /// the current guide unchanged. buildingId defaults to -1 when no building is given.
    /// </summary>
    public void SetQuestGuide(UIQuestGuide.GuideType guideType, Transform tile, int buildingId = -1) {
        if (GameManager.activeView == GameManager.Instance.uiWindows.kingdomView) {
            return;
        }
        switch (guideType) {
            case UIQuestGuide.GuideType.Build:
                this.currentGuide = this.buildGuide;
                this.buildGuide.Set(tile, buildingId);
                break;

            case UIQuestGuide.GuideType.Upgrade:
                this.currentGuide = this.upgradeGuide;
                this.upgradeGuide.Set(tile, buildingId);
                break;

            case UIQuestGuide.GuideType.SpeedUp:
                this.currentGuide = this.speedUpGuide;
                this.speedUpGuide.Set(tile, buildingId);
                break;
        }
    }

    /// <summary>
    /// guideType is ignored here: this overload always uses the train guide, just as the research
    /// overload below always uses the research guide.
    /// </summary>
    public void SetQuestGuide(UIQuestGuide.GuideType guideType, Transform tile, string type, int tier) {
        this.currentGuide = this.trainGuide;
        this.trainGuide.Set(tile, type, tier);
    }

    public void SetQuestGuide(UIQuestGuide.GuideType guideType, Transform tile, ResearchTypes.Type researchId) {
        this.currentGuide = this.researchGuide;
        this.researchGuide.Set(tile, researchId);
    }
}
