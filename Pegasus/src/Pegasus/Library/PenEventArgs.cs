using System;

namespace Pegasus.Library
{
	public class PenEventArgs : System.EventArgs
	{
		public int x;
		public int y;
	}
}
