/*
 * Static entry points that turn any object into a text dump through DumpObject; options left out
 * come from the shared Indent, Verbose and MaxDepth defaults, which callers can change for all
 * later dumps.
 */
namespace K.Debug {
	public class Dumper {

		public static int  Indent   = 4;
		public static bool Verbose  = true;
		public static int  MaxDepth = 5;

		static public string Dump(object d) {
			return Dump(d, Indent, Verbose, MaxDepth);
		}

		static public string Dump(object d, int indent) {
			return Dump(d, indent, Verbose, MaxDepth);
		}

		static public string Dump(object d, bool verbose) {
			return Dump(d, Indent, verbose, MaxDepth);
		}

		static public string Dump(object d, int indent, bool verbose, int maxDepth) {
			DumpObject o = new DumpObject (d, indent, verbose, maxDepth);
			return o.Dump ();
		}
	}
}
