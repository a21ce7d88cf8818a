/// <summary>
/// The queue an onboarding step watches: building timers offer the free speed-up, the others the
/// free video speed-up.
/// </summary>
public enum QueueType
{
    BUILDING,
    RESEARCH,
    TRAINING
}
