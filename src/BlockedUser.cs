/*
 * Holds a blocked user's alliance acronym, name and id, filled from a server JSON object or from
 * explicit values and read-only afterwards.
 */
using SimpleJson;

public class BlockedUser
{
	/// <summary>
	/// Reads all three keys with GetValue, without checking whether they are present.
	/// </summary>
	public BlockedUser(JSONNode user)
	{
		m_AllianceAcronym 				= ConvertJson.ToString	(user.GetValue("allianceAcronym"));
		m_UserName 						= ConvertJson.ToString	(user.GetValue("userName"));
		m_UserId 						= ConvertJson.ToInt32(user.GetValue("id"));
	}

	public BlockedUser(string allianceAcronym, string userName, int userId)
	{
		m_AllianceAcronym 				= allianceAcronym;
		m_UserName 						= userName;
		m_UserId 						= userId;
	}

	public string AllianceAcronym 		{ get { return m_AllianceAcronym; }		}
	public string UserName 				{ get { return m_UserName; }			}
	public int UserId 					{ get { return m_UserId; }				}
	
	private string 	m_AllianceAcronym;
	private string 	m_UserName;
	private int 	m_UserId;	
}
