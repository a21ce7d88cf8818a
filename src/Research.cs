/*
 * Holds one research entry's current and maximum level as bytes, each readable and writable
 * through its property.
 */
using SimpleJson;

public class Research
{
	private byte m_CurrentLevel, m_MaxLevel;

	public Research(byte level, byte maxLevel)
	{
		m_CurrentLevel = level;
		m_MaxLevel = maxLevel;
	}

	public byte CurrentLevel
	{
		get { return m_CurrentLevel; }
		set { m_CurrentLevel = value; }
	}

	public byte MaxLevel
	{
		get { return m_MaxLevel; }
		set { m_MaxLevel = value; }
	}
}
