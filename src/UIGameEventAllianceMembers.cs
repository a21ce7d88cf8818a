/*
 * Builds a scrollable list of alliance event members each time the panel is enabled, and tears it
 * down when the panel is disabled. On enable, one row per entry in the game's shared
 * alliance-members JSON array is created from memberPrefab under the grid. Each row is filled by
 * its member display component and stretched to the grid's parent with 10-unit side insets, and
 * then the scroll view is rewound. On disable every grid child is destroyed, so the next enable
 * starts from an empty grid.
 */
using UnityEngine;
using SimpleJson;

public class UIGameEventAllianceMembers : MonoBehaviour
{
    #region Public Fields
    public GameObject memberPrefab;
    public UIGrid grid;
    public UIScrollView scrollView;
    #endregion
    #region Unity Lifecycle
    void Awake()
    {
    }

    void OnEnable()
    {
        DisplayAllianceEventMembers();
        
        // Rows are added first, so the rewind to the start position works on the new content.
        scrollView.SetDragAmount(0f, 0f, false);
        scrollView.ResetPosition();
        scrollView.UpdatePosition();
        // The spring component is optional on this panel, so it is enabled only when one is
        // attached.
        if (GetComponent<SpringPanel>() != null)
        {
            GetComponent<SpringPanel>().enabled = true;
        }
    }

    void DisplayAllianceEventMembers()
    {
        JSONArray list = Game.Instance.AllianceEventMembers;
        
        for (int i = 0; i < list.Count; i++)
        {
            GameObject entry = NGUITools.AddChild(grid.gameObject, memberPrefab);
            UIWidget widget = entry.GetComponent<UIWidget>();
            UIGameEventAllianceMemberDisplay member = entry.GetComponent<UIGameEventAllianceMemberDisplay>();
            
            member.Set(list[i]);
            // The left offset is +10 and the right offset is -10, both against the grid's parent,
            // which keeps each row 10 units inside both edges.
            widget.leftAnchor.target = grid.transform.parent.transform;
            widget.rightAnchor.target = grid.transform.parent.transform;
            widget.leftAnchor.absolute = 10;
            widget.rightAnchor.absolute = -10;
            widget.ResetAndUpdateAnchors();
        }

        grid.Reposition();
        grid.repositionNow = true;
    }

    void OnDisable()
    {
        // Destroy takes effect at the end of the frame, so children are reached by index from the
        // last down instead of waiting for childCount to fall.
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(grid.transform.GetChild(i).gameObject);
        }
    }
    #endregion
}
