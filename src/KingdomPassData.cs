/*
 * Plain data for a kingdom pass, which User.SetKingdomPass fills from server JSON.
 */
using System;
using UnityEngine;

public class KingdomPassData 
{	
	public bool IsActive;
	public int OriginalKingdomId;
    public DateTime ExpireAt;
}
