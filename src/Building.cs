/*
 * Abstract base for city buildings. Subclasses supply their identity, texts and resource flags,
 * while the base stores the tile, fixed at construction, and a settable level that GetProduction
 * uses.
 */
using UnityEngine;

[System.Serializable]
public abstract class Building
{
		public enum BuildingType { StoreHouse = BuildingsTypes.STOREHOUSE, University = BuildingsTypes.UNIVERSITY, Watchtower = BuildingsTypes.WATCHTOWER, Marketplace = BuildingsTypes.MARKETPLACE, GoldMine = BuildingsTypes.GOLD_MINE, Embassy = BuildingsTypes.EMBASSY, HallOfWar = BuildingsTypes.HALL_OF_WAR }

		private int _level;
		private int _tile;

		public abstract bool IsResourceType { get; }

		public abstract int ResourceType { get; }
		
		public abstract int Type { get; }
		
		public abstract string Name { get; }
		
		public abstract string LongDescription { get; }
		
		public abstract string HelpTip { get; }
		
		public abstract string StringId { get; }

		public Building (int tile)
		{
				this._tile = tile;
		}

		public int Level {
				get {
						return _level;
				}
				set {
						this._level = value;
				}
		}

		public int Tile {
				get {
						return _tile;
				}
		}

		public int GetProduction ()
		{
				// Triangular sum times 50: level 3 gives 3*4/2*50 = 300 and level 0 gives 0. The
				// product of two consecutive ints is always even, so the halving loses nothing.
				return _level * (_level + 1) / 2 * 50;
		}
}
