/*
 * Keeps a reference count for each loaded asset object so several users can share it. Retain adds
 * an entry with count 1 or increments an existing one, matching by reference; Release decrements
 * and removes the entry at zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BufferedAssetInfo
{
    public object objRef;
    public int assetReferenceCount;
    public bool callGCCollect;
    public bool callUnloadUnusedAssets;

    public BufferedAssetInfo(object objRef, bool callGC, bool unloadUnusedAssets)
    {
        this.objRef = objRef;
        this.callGCCollect = callGC;
        this.assetReferenceCount = 1;
        this.callUnloadUnusedAssets = unloadUnusedAssets;
    }
}
	
public class BufferedAssetManager
{

	private static List<BufferedAssetInfo> cachedAssetInfo = new List<BufferedAssetInfo>();

	public static void Retain (System.Object obj, bool callGC, bool callUnloadUnused) 
	{
		bool alreadyCached = false;
		foreach (BufferedAssetInfo info in cachedAssetInfo) {
			if(info.objRef == obj)
			{			
				alreadyCached = true;
				info.assetReferenceCount++;
                // Flags are ORed, so once any retainer asks for a collection, the entry keeps that
                // request until it is removed.
                info.callGCCollect |= callGC;
                info.callUnloadUnusedAssets |= callUnloadUnused;
				break;
			}
		}
		
		if (!alreadyCached) {
			BufferedAssetInfo info = new BufferedAssetInfo (obj, callGC,callUnloadUnused);
			cachedAssetInfo.Add(info);
		}
    }

	public static void Release (System.Object assetRef) 
	{
        BufferedAssetInfo toRemoveAssetInfo = null;
		foreach (BufferedAssetInfo info in cachedAssetInfo) {
			if (info.objRef == assetRef) {
				info.assetReferenceCount--;
				
				// For example, two Retains and then two Releases run GC.Collect, if it was
				// requested, only on the second Release; a Release for an object with no entry
				// does nothing.
				if(info.assetReferenceCount == 0){
					if(info.callUnloadUnusedAssets){
						Resources.UnloadUnusedAssets();
					}
					if(info.callGCCollect){
						GC.Collect();
					}
					toRemoveAssetInfo = info;
					break;
				}
			}
		}

		if (toRemoveAssetInfo != null) {
			cachedAssetInfo.Remove(toRemoveAssetInfo);
		}
	}
}
