/*
 * Locates the war zone centre, fixed at display position (256, 512), and tests whether a grid tile
 * lies within Game.Instance.WarZoneRadius of that centre in the tile's own real kingdom.
 */
using UnityEngine;

public static class WarZone
{
	private static Vector2 wonderCenter = new Vector2(256,512);

	public static Vector2 GetCenterDisplayCoordinates()
	{
		return new Vector2(wonderCenter.x, wonderCenter.y);
	}
	public static Vector2 GetCenterGridCoordinates(int realKingdom)
	{
		return Game.Instance.Kingdoms.GetGridPositionFromRealKingdom((int)wonderCenter.x, (int)wonderCenter.y, realKingdom);
	}
	
	public static bool IsTileInForest(Vector2 coords)
	{
		// Strictly less than: a tile exactly at the radius is outside.
		return (coords - GetCenterGridCoordinates(Game.Instance.Kingdoms.GetRealKingdomId(coords))).magnitude < Game.Instance.WarZoneRadius; 
	}
}
