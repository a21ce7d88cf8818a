/*
 * Every frame, copies the inspector's state value, 0 to 7, into the Animator's buildingType
 * integer.
 */
using UnityEngine;

public class AnimationTest : MonoBehaviour
{
    Animator animator;

    [Range(0, 7)]
    public int state;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        animator.SetInteger("buildingType", state);
    }
}
