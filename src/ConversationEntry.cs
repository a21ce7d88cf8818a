/*
 * Serializable holder that pairs a prefab, an alternate prefab and a grid object.
 */
using UnityEngine;

[System.Serializable]
public class ConversationEntry {

    public GameObject prefab;
    public GameObject altPrefab;

    public GameObject grid;

}
