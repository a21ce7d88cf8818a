using UnityEngine;

public class UICustomGridList : MonoBehaviour
{
    static BetterList<Transform>.CompareFunc cbz;

    // Whether the child controls will be repositioned in OnEnable()
    public bool executeOnEnable = false;

    // Set to 'true' if inactive children are to be skipped
    public bool hideInactive = true;

    // Make sure that the values gets applied OnEnable
    void OnEnable() { if (executeOnEnable) Reposition(); }

    // Get the list of children
    BetterList<Transform> GetChildren()
    {
        Transform myTrans = transform;
        BetterList<Transform> list = new BetterList<Transform>();

        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || (t && NGUITools.GetActive(t.gameObject))) list.Add(t);
        }
        return list;
    }

    // Sort by name
    static public int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }

    // Sort horizontally
    static public int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }

    // Sort vertically
    static public int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

    public void Reposition()
    {
        float topPositionY = 0.0f;

        if (transform.GetComponent<UIWidget>())
            topPositionY = transform.GetComponent<UIWidget>().height;
        else if (transform.GetComponent<UIPanel>())
            topPositionY = transform.GetComponent<UIPanel>().height;
        
        Reposition(topPositionY / 2.0f);
    }

    public void Reposition(float _topPositionY)
    {
        float currentYPos = 99999f; 

        // Get list of children
        BetterList<Transform> ch = GetChildren();
        ch.Sort(SortByName);

        // Go over all children
        for (int y = 0; y < ch.size; ++y)
        {
            // Reference the child
            Transform t = ch[y];

            if (currentYPos == 99999f)
                currentYPos = _topPositionY;

            // Child height
            float childHeight = (t.gameObject.GetComponent<UIWidget>().height);
            currentYPos -= childHeight/2;

            t.localPosition = new Vector3(t.localPosition.x, currentYPos, t.localPosition.z);

            currentYPos -= childHeight/2;
        }      
    }

}
