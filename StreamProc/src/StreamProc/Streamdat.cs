/*
 * Holds two integer counts and two byte lists for a stream in plain settable properties.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace StreamProc
{
	public class Streamdat
		{
			public Streamdat ()
			{
				// Both lists start empty rather than null, so callers can append to them straight
				// away.
				InstrM = new List<byte>();
				DataM = new List<byte>();
			}
			public int StreamCount
			{
				get;
				set;
			}
			public int StreamNb
			{
				get;
				set;
			}
			public List<byte> InstrM
			{
				get;
				set;
			}
			public List<byte> DataM
			{
				get;
				set;
			}
		}
}
