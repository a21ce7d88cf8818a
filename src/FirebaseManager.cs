// Push-token provider. This build registers with no push service: the token is a device-local id and no
// pushes arrive.
using System;
using UnityEngine;

public class FirebaseManager : Singleton<FirebaseManager>
{
    public string NotificationKey = string.Empty;
    public string NotificationValue = string.Empty;

    public void RequestToken(Action<bool, string> callback)
    {
        callback(true, "local-" + SystemInfo.deviceUniqueIdentifier);
    }
}
