using System;
using System.Windows.Forms;
using PegRouteInterop;
using PenInput;
using Pegasus.Library;

namespace PegasusForms
{
    internal class PenEventForm : Form
	{
		private PegRouteApi.PegRouteEvent currentEvent;
		private System.ComponentModel.IContainer components;

		public PenEventForm()
		{
			InitializeComponent();
		}

		protected override void WndProc( ref Message m )
		{
			if ( m.Msg == PenDevice.PenEventMessage )
			{
				ProcessEvents();
				m.Result = new IntPtr( 1 );
			}
			else
				base.WndProc( ref m );
		}

		private void ProcessEvents()
		{
			while ( PegRouteApi.HCTGetEvent( PenDevice.ReceiverHandle, ref currentEvent ) == 0 )
			{
				switch ( currentEvent.EventCode )
				{
					case PegRouteApi.EventPenDown:
						PenDevice.OnPenDown( currentEvent.ParamOne, currentEvent.ParamTwo );
						break;
					case PegRouteApi.EventPenMove:
						PenDevice.OnPenMove( currentEvent.ParamOne, currentEvent.ParamTwo );
						break;
					case PegRouteApi.EventPenUp:
						PenDevice.OnPenUp( currentEvent.ParamOne, currentEvent.ParamTwo );
						break;
					case PegRouteApi.EventBatteryStatus:
						PenDevice.OnBatteryStatus( ( BatteryStatus )currentEvent.ParamOne );
						break;
					case PegRouteApi.EventConnect:
						PenDevice.OnConnect();
						break;
					case PegRouteApi.EventDisconnect:
						PenDevice.OnDisconnect();
						break;
					case PegRouteApi.EventLowSignal:
						PenDevice.OnDeviceReady();
						break;
					case PegRouteApi.EventPenModeChange:
						PenDevice.OnPenModeChange( ( PenMode )currentEvent.ParamOne );
						break;
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
				if ( components != null )
					components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 284, 264 );
			this.Name = StringHelper.DecodeBase64( "TwBhAG4AZAAgAFMAWQAxAEEATAA=" );
			this.Text = StringHelper.DecodeBase64( "TwBhAG4AZAAgAFMAWQAxAEEATAA=" );
			this.ResumeLayout( false );
		}
	}
}
