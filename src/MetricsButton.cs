/*
 * Turns a UI click into a metric event. It first calls BugUserForInput and hides the
 * recommended-quest arrow, then sends the configured Parameters to the city-view or kingdom-view
 * logger in MetricsManagerHandler, depending on m_Type. For the two tile-press labels it first
 * writes the active tile's building type id into the second entry.
 */
using UnityEngine;

public class MetricsButton : MonoBehaviour
{
    public enum MetricActionType
    {
        None,
        CityView,
        KingdomView
    }

    [SerializeField]
    public MetricActionType m_Type = MetricActionType.CityView;

    public string[] Parameters = new string[2];

    private string actionName;
    private string optParam;

    public void OnClick()
    {
        GameManager.Instance.BugUserForInput();
        GameManager.Instance.uiComponents.highlightRecommendedQuest.GetComponent<UIRecommendedQuest>().DeactivateArrow();
        // A None type still runs the two calls above but logs nothing.
        if (m_Type == MetricActionType.CityView)
        {
            // The second entry is only rewritten when the array has at least two slots, so a
            // one-element array is logged unchanged.
            if(Parameters!=null && Parameters.Length >1)
            {
                if (this.Parameters[0].Equals("Tile Pressed Rural") || this.Parameters[0].Equals("Tile Pressed Urban"))
                {
                    // The change is written into the serialized array itself and stays there for
                    // later clicks. The preset "empty" is what gets logged when the active tile
                    // has no building.
                    this.Parameters[1] = "empty";
                    Building b = GameManager.buildingTiles[GameManager.activeTileId];
                    if (b!=null)
                    {
                        this.Parameters[1] = BuildingsTypes.stringId[b.Type];
                    }
                }
                
            }
            MetricsManagerHandler.Log_ActionCityView(Parameters);
        }
        else if (m_Type == MetricActionType.KingdomView)
        {
            MetricsManagerHandler.Log_ActionKingdomView(Parameters);
        }
    }
}
