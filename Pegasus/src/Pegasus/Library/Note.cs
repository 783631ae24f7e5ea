using System.Collections.Generic;

namespace Pegasus.Library
{
	public class Note
	{
		public uint ProductID;
		public List<PointState> Data = new List<PointState>();
		public bool IsDataFlipped;
	}
}
