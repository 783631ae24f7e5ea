using System;

namespace Pegasus.Library
{
	public class BatteryStatusEventArgs : System.EventArgs
	{
		private BatteryStatus status;

		/// <summary>
		/// Initializes a new instance of the <see cref="BatteryStatusEventArgs"/> class.
		/// </summary>
		public BatteryStatusEventArgs()
		{
		}

		/// <summary>
		/// Gets the status.
		/// </summary>
		/// <value>The status.</value>
		public BatteryStatus Status
		{
			get
			{
				return status;
			}
			internal set
			{
				status = value;
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			if ( Status == BatteryStatus.BatteryLow )
				return StringHelper.DecodeBase64("QgBhAHQAdABlAHIAeQBTAHQAYQB0AHUAcwA6ACAATABvAHcA");
			return String.Empty;
		}
	}
}
