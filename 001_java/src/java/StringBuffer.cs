//
// java.lang.StringBuffer.cs implementation
//

/*
 * notes
 * We will emulate the batch process, so use StringBuilder to speed-up working.
 * */
using System.Text;

namespace java
{
	public class StringBuffer
	{
		private StringBuilder buffer = new StringBuilder ();

		public StringBuffer append (object o)
		{
			// A null argument throws here instead of appending "null" as Java does.
			buffer.Append (o.ToString ());
			// Returns itself so calls can be chained.
			return this;
		}

		public override string ToString ()
		{
			return buffer.ToString ();
		}

		/// <summary>
		/// java interface to ToString()
		/// </summary>
		/// <returns>The string.</returns>
		public string toString ()
		{
			return buffer.ToString ();
		}
	};  // class StringBuffer



}
