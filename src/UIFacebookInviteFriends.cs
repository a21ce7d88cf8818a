using UnityEngine;

/// <summary>
/// The Facebook friend-invite panel. The scene holds it; no code calls into it.
/// </summary>
public class UIFacebookInviteFriends : MonoBehaviour
{
}
