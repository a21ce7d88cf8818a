/// <summary>
/// MonoBehaviour that can be attached to a button to play a specific sound
/// </summary>
public class ButtonSound : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Enumeration of the different sounds that can be played
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// None matches no branch in OnClick, so a button left at None plays nothing.
        /// </summary>
        None,
        Tap,
        AttackMarch,
        BuildingPlacement,
        CompleteAction,
        Notification,
        Reward,
        TaskCompletion,
        Scouting,
        SkillPoint,
        Speedup,
        StartBuilding,
        StoreAccess,
        TroopTraining,
        Mail,
        GatherMarch,
        OngoingAttack
    }


    /// <summary>
    /// Set in the inspector; with the default None the button stays silent.
    /// </summary>
    public Type soundType = Type.None;


    public void Start()
    {

    }

    /// <summary>
    /// Play the selected sound when the object has been clicked
    /// </summary>
    public void OnClick()
    {
        // OnClick is public and declared on this class, so AutoClicker treats any object carrying
        // this component as tappable. Each value maps to one SoundManager.Instance call.
        // BuildingPlacement and StartBuilding both end up in PlayStartBuildingSound.
        if (soundType == Type.Tap)
        {
            SoundManager.Instance.PlayTapSound();
        }
        else if (soundType == Type.AttackMarch)
        {
            SoundManager.Instance.PlayAttackMarchSound();
        }
        else if (soundType == Type.BuildingPlacement)
        {
            SoundManager.Instance.PlayStartBuildingSound();
        }
        else if (soundType == Type.CompleteAction)
        {
            SoundManager.Instance.PlayCompleteActionSound();
        }
        else if (soundType == Type.Notification)
        {
            SoundManager.Instance.PlayNotificationSound();
        }
        else if (soundType == Type.Reward)
        {
            SoundManager.Instance.PlayRewardSound();
        }
        else if (soundType == Type.TaskCompletion)
        {
            SoundManager.Instance.PlayTaskCompletionSound();
        }
        else if (soundType == Type.Scouting)
        {
            SoundManager.Instance.PlayScoutingSound();
        }
        else if (soundType == Type.SkillPoint)
        {
            SoundManager.Instance.PlaySkillPointSound();
        }
        else if (soundType == Type.Speedup)
        {
            SoundManager.Instance.PlaySpeedupSound();
        }
        else if (soundType == Type.StartBuilding)
        {
            SoundManager.Instance.PlayStartBuildingSound();
        }
        else if (soundType == Type.StoreAccess)
        {
            SoundManager.Instance.PlayStoreAccessSound();
        }
        else if (soundType == Type.TroopTraining)
        {
            // TroopTraining maps to PlayTroopsTrainingSound.
            SoundManager.Instance.PlayTroopsTrainingSound();
        }
        else if (soundType == Type.OngoingAttack)
        {
            // The values are exclusive, so the order of these checks does not change which sound
            // plays; a newly added Type value plays nothing until a branch for it is added here.
            SoundManager.Instance.PlayOngoingAttackSound();
        }
        else if (soundType == Type.Mail)
        {
            SoundManager.Instance.PlayMailSound();
        }
        else if (soundType == Type.GatherMarch)
        {
            SoundManager.Instance.PlayGatherMarchSound();
        }
    }
}
