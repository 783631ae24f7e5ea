namespace Pegasus.Library
{
	public delegate void PenEventDelegate( object source, PenEventArgs e );
	public delegate void PenModeDelegate( object source, PenModeEventArgs e );
	public delegate void BatteryStatusDelegate( object source, BatteryStatusEventArgs e );
	public delegate void PenReportHandler( int value );
}
