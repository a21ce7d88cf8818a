using System.Collections.Generic;
using System.Linq;
using SimpleJson;
using UnityEngine;
using I2.Loc;

/// <summary>
/// Defines the equipment and talent presets for the hero character.
/// </summary>
public class PresetDefinition
{
    /// <summary>
    /// The preset slot in which this preset is defined.
    /// 0-based index.
    /// </summary>
    public int PresetSlot { get; set; }


    /// <summary>
    /// The name of the preset. Read from the "name" value of the preset json data.
    /// </summary>
    public string PresetName { get; set; }


    /// <summary>
    /// Values associated with this preset (i.e. equipment/talents).
    /// The item of the dictionary are key value pairs. 
    /// </summary>
    public Dictionary<int, int> PresetsValues { get; set; }


    /// <summary>
    /// Initializes the preset definition with the given json data.
    /// </summary>
    public PresetDefinition Init( int presetSlot, JSONNode data )
    {
        PresetsValues = new Dictionary<int, int>();

        PresetSlot = presetSlot;
        PresetName = ConvertJson.ToString( data.GetValue( "name" ) );

        object presetData;
        data.TryGetValue( "preset", out presetData );
        if( presetData != null )
        {
            var jsonNodeData = presetData as JSONNode;
            var enumerator = jsonNodeData.NodesWithKeys.GetEnumerator();
            while( enumerator.MoveNext() )
            {
                int key = ConvertJson.ToInt32( enumerator.Current.Key );
                int value = ConvertJson.ToInt32( enumerator.Current.Value );

                PresetsValues[key] = value;
            }
        }
        

        return this;
    }


    /// <summary>
    /// Overload to allow presets to be inited w/o needing raw json data.
    /// </summary>
    public PresetDefinition Init( int presetSlot, string presetName, Dictionary<int, int> presetValues )
    {
        PresetsValues = new Dictionary<int, int>();

        PresetSlot = presetSlot;
        PresetName = presetName;
        PresetsValues = presetValues;

        return this;
    }
}
