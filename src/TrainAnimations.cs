/*
 * Loops two trains along fixed local paths with DOTween.
 */
using UnityEngine;
using DG.Tweening;

public class TrainAnimations : MonoBehaviour
{
    public Transform train1, train2;
    Vector3 train1StartPosition, train2StartPosition;
    // Use this for initialization
    void Start()
    {
        train1StartPosition = train1.localPosition;

        Sequence train1Sequence = DOTween.Sequence();

        // Each PrependInterval inserts a wait at the front, so train1 first waits the random time
        // plus 3 and 1 seconds; the random part is picked once.
        train1Sequence.PrependInterval(Random.Range(5f, 10f))
            .Append(train1.DOLocalMove(new Vector3(-882f, -603f), 20))
            .PrependInterval(3)
            .Append(train1.DOLocalMove(new Vector3(-1868f, -105f), 20).SetDelay(3).SetEase(Ease.InQuad).OnComplete(()=>{ train1.localPosition = train1StartPosition; }))
            .PrependInterval(1)
            .SetLoops(-1)
            .Play();

        Sequence TrainTwoAnim = DOTween.Sequence();

        // Train2 waits 6 to 14 seconds, then moves linearly for 30 seconds, forever.
        TrainTwoAnim.PrependInterval(Random.Range(6f, 14f))
            .Append(train2.DOLocalMove(new Vector3(-164f, -1018f), 30).SetEase(Ease.Linear))
            .SetLoops(-1)
            .Play();
    }
}
