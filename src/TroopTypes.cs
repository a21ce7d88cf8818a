/*
 * Troop type codes 1 to 4 with their localized names, and lookups between tier, type and localized
 * tier names.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class TroopTypes
{
	public const int INFANTRY = 1;
	public const int RANGED = 2;
	public const int CAVALRY = 3;
	public const int SIEGE = 4;
	public enum Type { Infantry = 1, Ranged = 2, Mounted = 3, Seige = 4 }

	/// <summary>
	/// Index 0 is empty so code n sits at index n; the array is filled once, on first use of the
	/// class.
	/// </summary>
	public static string[] names = new string[] {string.Empty, ScriptLocalization.InfantryTroops, ScriptLocalization.RangedTroops, ScriptLocalization.CavalryTroops, ScriptLocalization.SiegeTroops
	};

    /// <summary>
    /// Types outside 1 to 4 return an empty string.
    /// </summary>
    public static string GetNameFromTierAndType(byte tier, byte type) {
        string name = string.Empty;
		switch (type) {
		case 1:
			name = ScriptLocalization.Get("InfantryTroopsTier" + tier);
			break;
		case 2:
			name = ScriptLocalization.Get("RangedTroopsTier" + tier);
			break;
		case 3:
			name = ScriptLocalization.Get("CavalryTroopsTier" + tier);
			break;
		case 4:
			name = ScriptLocalization.Get("SiegeTroopsTier" + tier);
			break;
		}
        return name;
    }

	/// <summary>
	/// Reverse lookup: for tiers 1 to 4 in turn, builds the four types' names and returns the first
	/// tier with an exact match; no match gives 0, and tiers above 4 are never checked.
	/// </summary>
	public static int GetTierFromName(string localizedName) {
		for (int i = 1; i <= 4; ++i) {
			List<string> troopTypeNames = new List<string>();
			troopTypeNames.Add (ScriptLocalization.Get("InfantryTroopsTier" + i));
			troopTypeNames.Add (ScriptLocalization.Get("RangedTroopsTier" + i));
			troopTypeNames.Add (ScriptLocalization.Get("CavalryTroopsTier" + i));
			troopTypeNames.Add (ScriptLocalization.Get("SiegeTroopsTier" + i));
			foreach (string typeName in troopTypeNames) {
				if (typeName.Equals(localizedName)) {
					return i;
				}
			}
		}
		return 0;	
	}
}
