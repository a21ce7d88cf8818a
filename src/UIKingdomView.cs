using UnityEngine;

public class UIKingdomView : MonoBehaviour 
{
    // === Private Variables ===
    private UIPanel             kingdomPanel;

    // === Lifecycle ===

    /// <summary>
    /// Initializes initial variables.
    /// </summary>
    private void Awake()
    {
        kingdomPanel = GetComponent<UIPanel>();
    }

    /// <summary>
    /// Handling disable
    /// </summary>
    private void OnDisable()
    {
        NGUITools.SetActive(GameManager.Instance.uiComponents.mainGoldButton, true);
    }

    /// <summary>
    /// Handling enable
    /// </summary>
    private void OnEnable()
    {
        GameManager.activeView = kingdomPanel;
        NGUITools.SetActive(GameManager.Instance.uiComponents.mainGoldButton, false);
    }
}
