/*
 * Exposes the most recently awakened instance through a static Instance property.
 */
using UnityEngine;

public class WebGLHelper : MonoBehaviour {
    public static WebGLHelper Instance
    {
        get;
        private set;
    }
    void Awake()
    {
        Instance = this;
    }
}
