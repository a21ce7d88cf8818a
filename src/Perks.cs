/*
 * Tracks which perks the user currently has, as a de-duplicated list of Perks.Type values, and
 * maps perk names or ids to localized names and image details. FormatString strips surrounding
 * double quotes from each perk string before it is parsed against the enum. Add and Remove apply
 * JSON arrays to the list, and IsPerkAvailable reads it.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;

public class Perks
{
	private List<Perks.Type> availablePerks = new List<Perks.Type>();

	public Perks ()
	{ }

	/// <summary>
	/// Indexed by (int)Type, so index 0 pairs with none and 1 with secondBuilder; perksImageDetails
	/// follows the same order.
	/// </summary>
	public static string[ ] Names =
	{
		string.Empty,
		I2.Loc.ScriptLocalization._2ndBuilderName
	};

	public static List<BonusImageDetails> perksImageDetails = new List<BonusImageDetails>
	{
		new BonusImageDetails( (Atlas)TextureHandler.Instance.gameAtlas, string.Empty ),
		new BonusImageDetails( (Atlas)TextureHandler.Instance.gameAtlas, "second_construction_icon" )
	};


	public enum Type
	{
		none = 0,
		secondBuilder = 1
	}

	public void Clear()
	{
		availablePerks.Clear();
	}

	public void Add( JSONArray _perksArray )
	{
		if( _perksArray == null )
			return;

		_perksArray.ForEach( item =>
		{
			Perks.Type perkType;
			try
			{
				// Items whose name is not a Type member are skipped. The Contains check keeps each
				// perk in the list at most once.
				perkType = (Perks.Type)System.Enum.Parse( typeof( Perks.Type ), FormatString( item.ToString() ) );
			}
			catch( System.ArgumentException )
			{
				return;
			}
			if( !availablePerks.Contains( perkType ) )
			{
				availablePerks.Add( perkType );
			}
		} );

		logPerks();
	}

	public void Remove( JSONArray _perksArray)
	{
		if( _perksArray == null )
			return;

		_perksArray.ForEach( item =>
		{
			Perks.Type perkType;
			// Unknown names are ignored here too, through TryParse instead of a caught exception.
			if( !System.Enum.TryParse( FormatString( item.ToString() ), out perkType ) )
			{
				return;
			}
			if( availablePerks.Contains( perkType ) )
			{
				availablePerks.Remove( perkType );
			}
		} );

		logPerks();
	}

	void logPerks()
	{
		if( availablePerks == null )
			return;

		string log = "onSubscriptionUpdated - [AvailablePerks]: ";
		for( int i = 0; i < availablePerks.Count; i++ )
		{			
			log += availablePerks[i].ToString();
		}
	}

	public Perks.Type GetPerkType( int _id )
	{
		return ( Perks.Type )_id;
	}

	public Perks.Type GetType( string _perk )
	{
		return (Perks.Type)System.Enum.Parse( typeof( Perks.Type ), FormatString( _perk ) );
	}

	public string GetPerkLocalizedName( string _perk )
	{
		// Throws ArgumentException for names that are not Type members; IsPerk can check a name
		// first.
		Perks.Type parsedPerk = (Perks.Type)System.Enum.Parse( typeof( Perks.Type ), FormatString( _perk ) );
		return Names[( int )parsedPerk];
	}


	public BonusImageDetails GetPerkImageDetails( int _id )
	{
		if( _id < 0 || _id >= perksImageDetails.Count )
			return null;

		return perksImageDetails[_id];
	}

	public BonusImageDetails GetPerkImageDetails( string _perk )
	{
		Perks.Type parsedPerk = (Perks.Type)System.Enum.Parse( typeof( Perks.Type ), FormatString( _perk ) );
		return GetPerkImageDetails( (int)parsedPerk );		
	}

	public bool IsPerkAvailable( string _perk )
	{
		Perks.Type parsedPerk = (Perks.Type)System.Enum.Parse( typeof( Perks.Type ), FormatString( _perk ) );
		if( availablePerks == null )
			return false;

		return availablePerks.Contains( parsedPerk );
	}

	public bool IsPerk( string _perk )
	{
		return System.Enum.IsDefined( typeof( Perks.Type ), FormatString( _perk ) );
	}

	/// <summary>
	/// Strips leading and trailing double quotes only, so secondBuilder wrapped in quotes becomes
	/// secondBuilder; quotes inside the string stay.
	/// </summary>
	public string FormatString( string _string )
	{
		return _string.Trim( new char[ ] { '"' } );
	}
}
