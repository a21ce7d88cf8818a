/*
 * Keeps one shared instance per subclass T: Instance returns the cached object or searches the
 * scene for one, Awake claims the empty slot or destroys a later duplicate's GameObject, and
 * OnDestroy frees the slot.
 */
using UnityEngine;

// Abstract singleton base class
public abstract class Singleton<T> : MonoBehaviour
    where T : Singleton<T>
{
    protected Singleton ()
    {
    }

    private static T _instance;

    public static T Instance {
        get {
            if (_instance == null) {
                _instance = (T)FindObjectOfType (typeof(T));
            }

            return _instance;
        }
    }

    public virtual void Awake ()
    {
        if (_instance == null) {
            _instance = this as T;
        } else if (_instance != this) {
            DestroyImmediate (gameObject);
        }
    }

    public virtual void OnDestroy ()
    {
        if (_instance == this) {
            _instance = null;
        }
    }
}
