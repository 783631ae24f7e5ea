namespace Pegasus.Library
{
	public enum BatteryStatus
	{
		Normal,
		BatteryLow
	}

	public enum PenMode
	{
		Pen,
		Mouse
	}

	public enum DevicePosition
	{
		Top,
		Left,
		Right
	}
}
