using System;

namespace Pegasus.Library
{
	public class PenModeEventArgs : System.EventArgs
	{
		private PenMode mode;

		/// <summary>
		/// Gets the mode.
		/// </summary>
		public PenMode Mode
		{
			get
			{
				return mode;
			}
			internal set
			{
				mode = value;
			}
		}
	}
}
