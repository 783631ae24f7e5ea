using System;

namespace DeviceErrors
{
	/// <summary>
	/// An error code the device's driver answered.
	/// </summary>
	internal class DeviceException : ApplicationException
	{
		public readonly ushort ErrorCode;

		public DeviceException( ushort errorCode ) : base( "Device error " + errorCode )
		{
			ErrorCode = errorCode;
		}
	}
}
