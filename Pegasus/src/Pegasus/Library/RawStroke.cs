using System.Drawing;

namespace Pegasus.Library
{
	public class RawStroke
	{
		public Point[] Points;

		public RawStroke( int count )
		{
			Points = new Point[count];
		}
	}
}
