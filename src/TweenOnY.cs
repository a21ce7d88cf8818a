/*
 * When enabled, waits for the NGUI layout to settle, then bobs the object between its current
 * local y and toY, looping.
 */
using UnityEngine;

public class TweenOnY : MonoBehaviour
{
    private Transform t;

    public int toY;
    public float time;

    private Holoville.HOTween.Sequence seq;

    void OnEnable()
    {
        StartCoroutine(anim());
    }

    private System.Collections.IEnumerator anim()
    {
        // The anchors are reset fifteen times on each of two frames, so the position read below is
        // the final one.
        yield return new WaitForEndOfFrame();

        var widg = GetComponent<UIWidget>();
        for (int i = 0; i < 15; i++)
        {
            widg.ResetAndUpdateAnchors();
        }

        yield return new WaitForEndOfFrame();

        widg = GetComponent<UIWidget>();
        for (int i = 0; i < 15; i++)
        {
            widg.ResetAndUpdateAnchors();
        }

        yield return new WaitForEndOfFrame();

        t = transform;
        float curr = (t.localPosition.y);
        // If y is 100 and toY is 160, add is 60: the object moves up 60 to 160, then back down 60
        // to 100.
        float add = toY - curr;

        seq = new Holoville.HOTween.Sequence();

        // The final true makes each move relative, so the two steps cancel and each loop returns
        // to the start.
        seq.Append(Holoville.HOTween.HOTween.To(t, time, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(0f, add, 0f), true)));
        seq.Append(Holoville.HOTween.HOTween.To(t, time, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(0f, -add, 0f), true)));

        seq.loops = -1;
        seq.id = "anmTweenOnY";
        seq.Play();
    }

    void OnDisable()
    {
        if (seq != null)
        {
            // Killing the sequence stops it, and re-enabling builds a new one from the current
            // position.
            seq.Kill();
        }
    }
}
