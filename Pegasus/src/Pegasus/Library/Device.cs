using System;
using PenInput;

namespace Pegasus.Library
{
	/// <summary>
	/// The connected device; each property reads or writes the device when used.
	/// </summary>
	public class Device
	{
		public BatteryStatus BatteryStatus
		{
			get { return PenDevice.GetBatteryStatus(); }
		}

		/// <summary>
		/// The receiver's angle, from its position.
		/// </summary>
		public int DeviceAngle
		{
			get
			{
				switch ( DevicePosition )
				{
					case DevicePosition.Left:
						return 90;
					case DevicePosition.Right:
						return 270;
					default:
						return 0;
				}
			}
		}

		public uint DeviceOffset
		{
			get { return PenDevice.GetWorkAreaOffset(); }
		}

		public DevicePosition DevicePosition
		{
			get { return PenDevice.GetDevicePosition(); }
			set { PenDevice.SetDevicePosition( value ); }
		}

		public uint Firmware
		{
			get { return PenDevice.GetDeviceVersion(); }
		}

		public uint MouseResolution
		{
			get { return PenDevice.GetMouseResolution(); }
		}

		public uint Port
		{
			get { return PenDevice.GetPort(); }
		}

		public uint ProductID
		{
			get { return PenDevice.GetProductId(); }
		}

		public bool OrientationSupport
		{
			get { return PenDevice.IsOrientationSupported(); }
		}

		public PenMode PenMode
		{
			get { return PenDevice.GetPenMode(); }
			set { PenDevice.SetPenMode( value ); }
		}
	}
}
