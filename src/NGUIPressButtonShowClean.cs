/*
 * Hooks a press handler onto the UIButton of gameobj's object and finishes at once. The handler
 * runs synchronously: it optionally calls UIWindow.ShowClean, sends buttonPressed, hides
 * deactivateStateOnPress and unhooks itself.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.GUI)]
public class NGUIPressButtonShowClean : FsmStateAction
{

    public FsmOwnerDefault gameobj;
    private UIButton but = null;
    public FsmGameObject deactivateStateOnPress;
    public bool showClean;
    public FsmEvent buttonPressed;

    public NGUIPressButtonShowClean()
    {
    }

    public override void OnEnter()
    {

        but = gameobj.GameObject.Value.GetComponent<UIButton>();
        EventDelegate.Add(but.onClick, new EventDelegate.Callback (ButtonPressed));

        Finish();
    }

    public void ButtonPressed()
    {
        if (showClean)
        {
            
            UIWindow.ShowClean(null, true);
        }
        Fsm.Event (buttonPressed);
        // Also checks the wrapped object, so an empty FsmGameObject is skipped.
        if (deactivateStateOnPress != null && deactivateStateOnPress.Value != null)
        {
            deactivateStateOnPress.Value.SetActive(false);
        }
        
        EventDelegate.Remove(but.onClick, new EventDelegate.Callback (ButtonPressed));
    }
}
