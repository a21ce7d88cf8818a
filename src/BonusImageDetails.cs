/// <summary>
/// Pairs an atlas with an image name; both fields are public and writable.
/// </summary>
public class BonusImageDetails
{
	public Atlas 			atlas;
	public string 			imageName;
		
	public BonusImageDetails()
	{}

	public BonusImageDetails(Atlas _atlas, string _imageName)
	{
		atlas = _atlas;
		imageName = _imageName;
	}
}
