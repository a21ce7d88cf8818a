using UnityEngine;

public class NGUIFillPanels : Singleton<NGUIFillPanels>
{
    /// <summary>
    /// Simulate IPhoneX black borders on base panel
    /// </summary>
    public bool SimulateIPhoneX { get; private set; }

    /// <summary>
    /// iPhoneX safe zones, resize panels and colliders on android for iPhoneXfrom 16x9 to 18x9
    /// </summary>
    public bool ResizeOnAndroid { get; private set; }

    /// <summary>
    /// Safe zone rect for 18x9 resolution (iPhone X)
    /// </summary>
    public Rect AndroidSafeZone { get; private set; }

    public float AndroidCameraHeight { get; private set; }

    void Awake()
    {
        SimulateIPhoneX = false;

#if UNITY_ANDROID
        ResizeOnAndroid = false;
        float sizeFor16x9 = 16f / 9f;
        float aspectRatio = (float)Screen.height / (float)Screen.width;
        ResizeOnAndroid = aspectRatio > sizeFor16x9;

        if (aspectRatio > sizeFor16x9)
        {
            var height = Screen.width * sizeFor16x9;

            var zone = new Rect(0, (Screen.height - height) / 2, Screen.width, height);

            AndroidSafeZone = zone;
        }
#endif
    }
}
