using UnityEngine;
using SimpleJson;

public class KingdomsHandler	// Kingdoms are vast world regions, each of which contains 512x1024 cells
{

	public KingdomsHandler (JSONNode kingdomsJson)
	{
		m_KingdomsJson = kingdomsJson;
	}

	public static int KingdomWidth		// The X-size of each kingdom in cells
	{ 
		get
		{ 
			return m_KingdomWidth;
		} 
	}

	public static int KingdomHeight		// The Y-size of each kingdom in cells
	{ 
		get
		{ 
			return m_KingdomHeight;
		} 
	}

	/// <summary>
	/// Gets the number of kingdoms on X axis
	/// </summary>
	/// <value>The kingdoms on x.</value>
	public static int KingdomsOnX{ 
		get{ 
			return m_KingdomsOnX;
		} 
	}

	/// <summary>
	/// Gets the number of kingdoms at Y axis
	/// </summary>
	/// <value>The kingdoms on y.</value>
	public static int KingdomsOnY{ 
		get{ 
			return m_KingdomsOnY;
		} 
	}

	public bool IsOnKingdomBorder (Vector2 gridPosition)
	{
		return(gridPosition.x % m_KingdomWidth == 0 || gridPosition.y % m_KingdomHeight == 0);
	}

	public bool IsKingdomDefined (Vector2 gridPosition)
	{
		JSONClass tmpJson = (JSONClass)m_KingdomsJson;
		int tmpKingdomId;
	
		tmpKingdomId = GetRealKingdomId (gridPosition);

		foreach (var tmpKeyValue in tmpJson.NodesWithKeys) {
			if (tmpKeyValue.Key == tmpKingdomId.ToString ()) {
				return true;
			}
		}
		return false;
	}
	
	public Vector2 GetKingdomDisplayGridPosition (Vector2 gridPosition)
	{
		return(new Vector2 (gridPosition.x % KingdomWidth, gridPosition.y % KingdomHeight));
	}

	public int GetDisplayKingdomId (Vector2 gridPosition)
	{
		return GetDisplayKingdomId (GetRealKingdomId (gridPosition));
	}
	
	/// <summary>
	/// Get the displayKingdomId of the real k passed
	/// </summary>
	/// <returns>The display kingdom identifier.</returns>
	/// <param name="realKingdomId">Real kingdom identifier.</param>
	public int GetDisplayKingdomId (int realKingdomId)	// The 'real' kingdoms are meaningless numbers assigned to 'hotspot' regions of the world map 
	{										// The 'display' kingdoms are numbered according to the official rules 
		object tmpResult;					// This method returns the DISPLAY number corresponding to the passed real kk

		int tmpDisplayedId;

		tmpDisplayedId = realKingdomId;

		if (m_KingdomsJson.TryGetValue (realKingdomId.ToString (), out tmpResult)) {
			if (((JSONNode)tmpResult).TryGetValue ("displayedId", out tmpResult)) {
				tmpDisplayedId = ConvertJson.ToInt32 (tmpResult);
			}
		}

		return tmpDisplayedId;

	}

	public string GetDisplayKingdomName (Vector2 gridPosition)
	{
		return GetDisplayKingdomName (GetRealKingdomId (gridPosition));
	}
	
	/// <summary>
	/// Get displayKingdomName of the realK passed
	/// </summary>
	/// <returns>The display kingdom name.</returns>
	/// <param name="realKingdomId">Real kingdom identifier.</param>
	public string GetDisplayKingdomName (int realKingdomId)	// The 'real' kingdoms are meaningless numbers assigned to 'hotspot' regions of the world map 
	{										// The 'display' kingdoms are numbered according to the official rules 
		object tmpResult;					// This method returns the DISPLAY name corresponding to the passed real kk

		string tmpDisplayedName;

		tmpDisplayedName = realKingdomId.ToString ();

		//read name from json table
		if (m_KingdomsJson.TryGetValue (realKingdomId.ToString (), out tmpResult)) {
			if(((JSONNode)tmpResult).TryGetValue("name",out tmpResult))
			{
				tmpDisplayedName = ConvertJson.ToString (tmpResult);
			}

		}
		
		return tmpDisplayedName;

	}

	public Vector2 GetGridPositionFromRealKingdom (int displayX, int displayY, int realK)
	{
		if (realK < 0) {
			return Vector2.zero;
		}

		return (new Vector2 ((realK % m_KingdomsOnX) * m_KingdomWidth + displayX, (realK / m_KingdomsOnX) * m_KingdomHeight + displayY));
	
	}
		
	/// <summary>
	/// Gets the grid position. using display kingdom
	/// </summary>
	/// <returns>The grid position.</returns>
	/// <param name="displayX">Display X.</param>
	/// <param name="displayY">Display Y.</param>
	/// <param name="displayK">Display k.</param>
	public Vector2 GetGridPosition (int displayX, int displayY, int displayK)
	{
		int tmpRealK;

		tmpRealK = GetRealKingdomId (displayK);
		Debug.Log ("!!!! " + tmpRealK);
		if (tmpRealK < 0) {
			return Vector2.zero;
		}

		return (new Vector2 ((tmpRealK % m_KingdomsOnX) * m_KingdomWidth + displayX, (tmpRealK / m_KingdomsOnX) * m_KingdomHeight + displayY));

	}
		
	/// <summary>
	/// Get the realKingdomId from the displayed id
	/// </summary>
	/// <returns>The real kingdom identifier.</returns>
	/// <param name="displayKingdomId">Display kingdom identifier.</param>
	public int GetRealKingdomId (int displayKingdomId)
	{
		JSONClass tmpJson = (JSONClass)m_KingdomsJson;

		foreach (var tmpKeyValue in tmpJson.NodesWithKeys) {
			object tmpNode;

			if (tmpKeyValue.Value.TryGetValue ("displayedId", out tmpNode)) {
				int tmpValue;

				tmpValue = ConvertJson.ToInt32 (tmpNode);
				if (tmpValue == displayKingdomId) {
					int tmpKingdom;

					tmpKingdom = ConvertJson.ToInt32 (tmpKeyValue.Key);

					return tmpKingdom;
				}
			}
		}

		Debug.LogWarning ("kingdom not found : " + displayKingdomId);

		return(-1);
	}

	/// <summary>
	/// Get the realKingdomId of a certain grid position
	/// </summary>
	/// <returns>The real kingdom identifier.</returns>
	/// <param name="gridPosition">Grid position.</param>
	public int GetRealKingdomId (Vector2 gridPosition)
	{
		return (int)(gridPosition.y / m_KingdomHeight) * m_KingdomsOnX + (int)(gridPosition.x / m_KingdomWidth);
	}

	/// <summary>
	/// Get the displayed position of a certain grid position
	/// </summary>
	/// <returns>The display grid position.</returns>
	/// <param name="gridPosition">Grid position.</param>
	public Vector2 GetDisplayGridPosition (Vector2 gridPosition)
	{
		return(new Vector2 (gridPosition.x % m_KingdomWidth, gridPosition.y % m_KingdomHeight));
	}

	/// <summary>
	/// Gets a string display of a certain gridPosition
	/// </summary>
	/// <returns>The display coordinates with kingdom string.</returns>
	/// <param name="gridCoordinates">Grid coordinates.</param>
	public string GetDisplayCoordinatesWithKingdomString(Vector2 gridCoordinates)
	{
		Vector2 tmpPosition = Game.Instance.Kingdoms.GetDisplayGridPosition(gridCoordinates);
		int tmpKingdomId = Game.Instance.Kingdoms.GetDisplayKingdomId(gridCoordinates);
		return "[S:"+tmpKingdomId+"  X:"+tmpPosition.x+"  Y:"+tmpPosition.y+"]";
	}

	public Vector3 GetDisplayCoordinatesWithKingdomVector(Vector2 gridCoordinates)
	{
		Vector3 tmpPosition;
		tmpPosition = Game.Instance.Kingdoms.GetDisplayGridPosition(gridCoordinates);
		int tmpKingdomId = Game.Instance.Kingdoms.GetDisplayKingdomId(gridCoordinates);
		tmpPosition.z = tmpKingdomId;

		return tmpPosition;
	}




	public string GetDisplayCoordinatesString(Vector2 gridCoordinates)
	{
		Vector2 tmpPosition = Game.Instance.Kingdoms.GetDisplayGridPosition(gridCoordinates);
		return "[X:"+tmpPosition.x+"  Y:"+tmpPosition.y+"]";
	}

	public int GetGridPositionAsInt(Vector2 gridPosition)
	{
		return (int)gridPosition.y * m_KingdomsOnX * m_KingdomWidth + (int)gridPosition.x;
	}

	public Vector2 GetGridPostionAsVector2(int gridPosition)
	{

		int tmpY = (int)Mathf.Floor (gridPosition / (m_KingdomsOnX * m_KingdomWidth));
		int tmpX = gridPosition % (m_KingdomsOnX * m_KingdomWidth);
		return new Vector2(tmpX,tmpY);
	}

	public string GetDisplayCoordinatesFrom1D(int gridPosition)
	{
		//first convert from grid to vector 2
		Vector2 tmpGridPosition;
		tmpGridPosition = GetGridPostionAsVector2 (gridPosition);
		return GetDisplayCoordinatesWithKingdomString(tmpGridPosition);
	}

	/// <summary>
	/// Gets the string for chat
	/// </summary>
	/// <returns>The string for chat from game position.</returns>
	/// <param name="gridCoordinates">Grid coordinates.</param>
	public string Get3DCoordinatesForChat(Vector2 gridCoordinates)
	{
		Vector2 tmpPosition = Game.Instance.Kingdoms.GetDisplayGridPosition(gridCoordinates);
		int tmpKingdomId = Game.Instance.Kingdoms.GetDisplayKingdomId(gridCoordinates);
		return "~#"+tmpKingdomId+":"+tmpPosition.x+":"+tmpPosition.y+"~";
	}

	private static int m_KingdomHeight = 1024;	// The size of each kingdom in cells
	private static int m_KingdomWidth = 512;

	private static int m_KingdomsOnX = 32;	// there are 32*16 kingdoms
	private static int m_KingdomsOnY = 16;

	private static JSONNode m_KingdomsJson;

}
