/// <summary>
/// Reads two capacity numbers from a JSON object whose keys are the numeric values of Id written as
/// text.
/// </summary>
public class BuildingCapacities
{
    private SimpleJson.JSONNode m_BuildingCapacitiesJson;

    public BuildingCapacities(SimpleJson.JSONNode json)
    {
        m_BuildingCapacitiesJson = json;
    }

    private SimpleJson.JSONNode BuildingCapacitiesJson
    {
        get { return m_BuildingCapacitiesJson; }
    }

    public enum Id
    {
        HOSPITAL_BEDS = 1,
        BARACKS_SLOTS = 2
    }

    public int GetHospitalBeds()
    {
        object value;
        int  numBeds = 0;
        // The key is the enum's integer turned to a string, so HOSPITAL_BEDS looks up "1". If the
        // key is missing, the result stays 0.
        if (m_BuildingCapacitiesJson.TryGetValue(((int)Id.HOSPITAL_BEDS) + string.Empty, out value))
        {
            numBeds = ConvertJson.ToInt32(value);
        }

        return numBeds;
    }


    public int GetBaracksSlots()
    {
        object value;
        int numSlots = 0;
        // Same lookup with the key "2", which defaults to 0 when absent.
        if (m_BuildingCapacitiesJson.TryGetValue(((int)Id.BARACKS_SLOTS) + string.Empty, out value))
        {
            numSlots = ConvertJson.ToInt32(value);
        }

        return numSlots;
    }
}
