using System.Collections.Generic;

namespace Pegasus.Library
{
	public class RawStrokes
	{
		public int DeviceAngle;
		public int DeviceOffsetX;
		public int DeviceOffsetY;
		public int DPIx1000;
		public List<RawStroke> Items = new List<RawStroke>();
	}
}
