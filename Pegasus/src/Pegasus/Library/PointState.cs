using System.Runtime.InteropServices;

namespace Pegasus.Library
{
	/// <summary>
	/// One point of a page as the driver gives it; State 1 is pen down, 2 move, 3 up.
	/// </summary>
	[StructLayout( LayoutKind.Sequential )]
	public struct PointState
	{
		public int x;
		public int y;
		public int State;
	}
}
