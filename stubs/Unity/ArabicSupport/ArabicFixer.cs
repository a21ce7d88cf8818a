// Stand-in for ArabicSupport: no glyph shaping here, Fix returns the text unchanged.
namespace ArabicSupport
{
	public static class ArabicFixer
	{
		public static string Fix(string str) => str;
	}
}
