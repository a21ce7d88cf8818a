using UnityEngine;



public class UITroopSelectorOverlay : MonoBehaviour
{
    public enum State
    {
        None,
        NoTroops,
        NoEmbassy
    }

    [Header("Empty States")]
    public GameObject noTroops;
    public GameObject noReinforcements;

    [Header("Components to disable")]
    public UIButton startMarchButton;
    public UIButton autoSelectTroopsButton;

    public State currentState;

    public void SetState(State state)
    {
        NGUITools.SetActive(this.gameObject, true);
        NGUITools.SetActiveChildren(this.gameObject, false);
        
        this.startMarchButton.isEnabled = false;
        this.autoSelectTroopsButton.isEnabled = false;

        
        switch (state)
        {
            case State.NoTroops:
                NGUITools.SetActive(this.noTroops, true);
                break;
            case State.NoEmbassy:
                NGUITools.SetActive(this.noReinforcements, true);
                break;
            default:
            case State.None:
                NGUITools.SetActive(this.gameObject, false);

                this.startMarchButton.isEnabled = true;
                this.autoSelectTroopsButton.isEnabled = true;
                break;
        }
    }
}
