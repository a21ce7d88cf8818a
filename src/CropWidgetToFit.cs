/*
 * Scales this widget and keeps its aspect ratio so that it covers its parent widget or, if there
 * is none, its parent panel. The resize runs on each of the first ten Update calls in the
 * component's life and then never again, because i is never reset.
 */
using UnityEngine;

public class CropWidgetToFit : MonoBehaviour {
    int i = 0;

    void OnEnable() {
    }

    void Update() {
        if (i < 10) {
            i++;

            UIWidget parent = transform.parent.GetComponent<UIWidget>();
            if (parent != null) {
                UIWidget thisWidget = GetComponent<UIWidget>();

                int widgetWidth = thisWidget.width;
                int widgetHeight = thisWidget.height;

                float widthRatio = (float)parent.width / (float)widgetWidth;
                float heightRatio = (float)parent.height / (float)widgetHeight;
                // The larger ratio makes both sides at least as big as the parent's. For example,
                // a 100x50 widget in a 200x200 parent gets ratios 2 and 4 and becomes 400x200.
                float max = Mathf.Max(widthRatio, heightRatio);

                // The int cast truncates, so a pass can lose a unit. Later passes repeat the fit,
                // and on an already fitted widget the ratio is about 1.
                thisWidget.width = (int)(thisWidget.width * max);
                thisWidget.height = (int)(thisWidget.height * max);
            }
            else {
                UIPanel panel = transform.parent.GetComponent<UIPanel>();
                if (panel != null) {
                    UIWidget thisWidget = GetComponent<UIWidget>();

                    int widgetWidth = thisWidget.width;
                    int widgetHeight = thisWidget.height;

                    float widthRatio = (float)panel.width / (float)widgetWidth;
                    float heightRatio = (float)panel.height / (float)widgetHeight;
                    float max = Mathf.Max(widthRatio, heightRatio);

                    thisWidget.width = (int)(thisWidget.width * max);
                    thisWidget.height = (int)(thisWidget.height * max);
                }
            }
        }
    }
}
