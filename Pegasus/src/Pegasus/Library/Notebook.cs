using System.Collections.Generic;

namespace Pegasus.Library
{
	public class Notebook
	{
		public List<Note> Notes = new List<Note>();
	}
}
