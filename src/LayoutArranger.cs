/*
 * Keeps named layout records, each holding a position and four anchor points, and DemoTest moves
 * this object's local position to the record with the given title; the anchors are stored but not
 * applied here.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class LayoutArranger : MonoBehaviour
{
    public List<DataObject> Layouts;

    void Update()
    {
        
    }


    public void DemoTest(string layoutName)
    {
        // First throws when no record has a matching title.
        var configuration = Layouts.First(x => x.Title == layoutName);

        this.transform.localPosition = configuration.ObjectTransform.Position;
    }
}

[System.Serializable]
public class DataObject
{
    public string Title;

    public TransformData ObjectTransform;
    public void StoreInspectorData()
    {

    }
}
[System.Serializable]
public class TransformData
{
    public Vector3 Position;

    public UIRect.AnchorPoint LeftAnchor;
    public UIRect.AnchorPoint RightAnchor;
    public UIRect.AnchorPoint BottomAnchor;
    public UIRect.AnchorPoint TopAnchor;
}
