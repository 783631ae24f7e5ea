using System;

namespace PenExceptions
{
    internal class PenNotEnabledException : ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PenNotEnabledException"/> class.
		/// </summary>
		public PenNotEnabledException( String message ) : base( message ) { }
	}
}
