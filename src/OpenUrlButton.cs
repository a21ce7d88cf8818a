/*
 * When clicked, opens the url set in the inspector with the platform's default handler.
 */
using UnityEngine;

public class OpenUrlButton : MonoBehaviour
{
    public string url = string.Empty;

    public void OnClick()
    {
        Application.OpenURL(url);
    }
}
