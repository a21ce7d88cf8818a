using UnityEngine;

/// <summary>
/// Tags a UI object with the research category it represents.
/// </summary>
public class UIResearchCategory : MonoBehaviour
{
	public ResearchTypes.Category category;
}
