/// <summary>
/// Wraps a single building-type integer that is set at construction and exposed read-only.
/// </summary>
public class ConstructBuildingMenuEntry
{
    private int m_BuildingType;

    public ConstructBuildingMenuEntry (int buildingType)
    {
        m_BuildingType = buildingType;
    }

    public int BuildingType
    {
        get { return m_BuildingType; }
    }
}
