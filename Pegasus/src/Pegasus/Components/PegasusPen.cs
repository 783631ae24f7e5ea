using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using Microsoft.Win32;
using Pegasus.Library;
using PenInput;
using System.Runtime.CompilerServices;

namespace Pegasus.Components
{
    [ToolboxBitmap( @"P:\SolreNo\Toolbox.png" )]
    public class PegasusPen : System.ComponentModel.Component, IDisposable
	{
		private System.ComponentModel.IContainer components;
		private bool disposed;
		private Device device;
		private bool enabled;
        private PenEventDelegate penDown;
		private PenEventDelegate penMove;
        private PenEventDelegate penUp;
		private BatteryStatusDelegate batteryStatus;
		private EventHandler connect;
		private EventHandler disconnect;
		private EventHandler lowSignal;
        private PenModeDelegate penModeChange;

		/// <summary>
		/// Initializes a new instance of the <see cref="PegasusPen"/> class.
		/// </summary>
		public PegasusPen()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PegasusPen"/> class.
		/// </summary>
		/// <param name="container">The container.</param>
		public PegasusPen( System.ComponentModel.IContainer container )
		{
			container.Add( this );
			InitializeComponent();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="PegasusPen"/> and
		/// optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null ) components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		#region Dispose
		/// <summary>
		/// Destructor
		/// </summary>
		~PegasusPen()
		{
			Enabled = false;
		}

		/// <summary>
		/// Dispose()
		/// </summary>
		void IDisposable.Dispose()
		{
			disposed = true;
			Enabled = false;
		}
		#endregion
		#region Properties

		/// <summary>
		/// Gets the device info.
		/// </summary>
		/// <value>The device info.</value>
		[ReadOnly( true )]
		[Browsable( false )]
		public Device Device
		{
			get
			{
				return device;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="PegasusPen"/> is enabled.
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		[Browsable( false )]
		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				if ( enabled != value )
				{
					if ( !DesignMode )
					{
						if ( value )
						{
							PenDevice.Register( this );
							try
							{
								if ( !PenDevice.ReceiverFocused )
									PenDevice.Connect();
								RaiseConnect( this, new EventArgs() );
							}
							catch
							{
							}
						}
						else
						{
							PenDevice.Unregister( this );
							if ( !disposed )
								RaiseDisconnect( this, new EventArgs() );
						}
					}
					enabled = value;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether this pen is connected.
		/// </summary>
		/// <value><c>true</c> if connected; otherwise, <c>false</c>.</value>
		[ReadOnly( true )]
		[Browsable( false )]
		public bool Connected
		{
			get
			{
				if ( DesignMode ) return false;
				if ( !Enabled ) return false;
				return IsPenConnected();
			}
		}
		#endregion
		#region Methods

		/// <summary>
		/// Determines whether the pen is connected.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if [is pen connected]; otherwise, <c>false</c>.
		/// </returns>
		public bool IsPenConnected()
		{
			CheckEnabled();
			return PenDevice.IsPenConnected();
		}

		/// <summary>
		/// Download the notebook data off the pen
		/// </summary>
		/// <returns>Notebook</returns>
		public Notebook Download()
		{
			// Make sure the pen is enabled
			PegasusPen pen = new PegasusPen();
			pen.Enabled = true;
			uint productID = pen.Device.ProductID;
			pen.Enabled = false;

			PenDevice.OpenDevice();
			try
			{
				return PenDevice.ReadNotebook( productID );
			}
			finally
			{
				PenDevice.CloseDevice();
			}
		}

		/// <summary>
		/// Gets a value indicating whether this pen has been downloaded.
		/// </summary>
		/// <value><c>true</c> if downloaded; otherwise, <c>false</c>.</value>
		public bool Downloaded
		{
			get
			{
				return PenDevice.HasDownloadedData;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this pen has been saved.
		/// </summary>
		/// <value><c>true</c> if saved; otherwise, <c>false</c>.</value>
		public bool Saved
		{
			get
			{
				return PenDevice.HasNewData;
			}
			set
			{
				PenDevice.HasNewData = value;
			}
		}

		/// <summary>
		/// Erases all the pages of the pen.
		/// </summary>
		public void Erase()
		{
			PenDevice.OpenDevice();
			try
			{
				PenDevice.EraseAllPages();
			}
			finally
			{
				PenDevice.CloseDevice();
			}
		}
		#endregion
		#region Events

		/// <summary>
		/// Occurs when [pen down occurs].
		/// </summary>
		public event PenEventDelegate OnPenDown
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add { penDown += value; }
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove { penDown -= value; }
		}

		/// <summary>
		/// Occurs when [pen move occurs].
		/// </summary>
		public event PenEventDelegate OnPenMove
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add { penMove += value; }
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove { penMove -= value; }
		}

		/// <summary>
		/// Occurs when [pen up occurs].
		/// </summary>
		public event PenEventDelegate OnPenUp
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add { penUp += value; }
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove { penUp -= value; }
		}

		/// <summary>
		/// Occurs when [battery status has changed].
		/// </summary>
		public event BatteryStatusDelegate OnBatteryStatus
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add { batteryStatus += value; }
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove { batteryStatus -= value; }
		}

		/// <summary>
		/// Occurs when [on connect].
		/// </summary>
		public event EventHandler OnConnect
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add { connect += value; }
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove { connect -= value; }
		}

		/// <summary>
		/// Occurs when [on disconnect].
		/// </summary>
		public event EventHandler OnDisconnect
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add { disconnect += value; }
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove { disconnect -= value; }
		}

		/// <summary>
		/// Occurs when [on low signal].
		/// </summary>
		public event EventHandler OnLowSignal
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add { lowSignal += value; }
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove { lowSignal -= value; }
		}

		/// <summary>
		/// Occurs when [pen mode change].
		/// </summary>
		public event PenModeDelegate OnPenModeChange
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add { penModeChange += value; }
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove { penModeChange -= value; }
		}
		#endregion
		#region Trigger Events

		#region PenEventDelegate

		/// <summary>
		/// Triggers the pen down delegate.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="Pegasus.Library.PenEventArgs"/> instance containing the event data.</param>
		internal void RaisePenDown( Object sender, PenEventArgs args )
		{
			if ( penDown != null )
				penDown( sender, args );
		}

		/// <summary>
		/// Triggers the pen move delegate.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="Pegasus.Library.PenEventArgs"/> instance containing the event data.</param>
		internal void RaisePenMove( Object sender, PenEventArgs args )
		{
			if ( penMove != null )
				penMove( sender, args );
		}

		/// <summary>
		/// Triggers the pen up delegate.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="Pegasus.Library.PenEventArgs"/> instance containing the event data.</param>
		internal void RaisePenUp( Object sender, PenEventArgs args )
		{
			if ( penUp != null )
				penUp( sender, args );
		}
		#endregion
		#region BatteryStatusDelegate

		/// <summary>
		/// Triggers the battery status.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="Pegasus.Library.BatteryStatusEventArgs"/> instance containing the event data.</param>
		internal void RaiseBatteryStatus( Object sender, BatteryStatusEventArgs args )
		{
			if ( batteryStatus != null )
				batteryStatus( sender, args );
		}
		#endregion
		#region System.EventHandler

		/// <summary>
		/// Triggers EventHandler when pen connects.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		internal void RaiseConnect( Object sender, EventArgs args )
		{
			device = new Device();

			if ( connect != null )
				connect( sender, args );
		}

		/// <summary>
		/// Triggers EventHandler when pen disconnects.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		internal void RaiseDisconnect( Object sender, EventArgs args )
		{
			device = null;

			if ( disconnect != null )
				disconnect( sender, args );
		}

		/// <summary>
		/// Triggers EventHandler on low signal.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		internal void RaiseLowSignal( Object sender, EventArgs args )
		{
			if ( lowSignal != null )
				lowSignal( sender, args );
		}
		#endregion
		#region PenModeDelegate

		/// <summary>
		/// Triggers the pen mode change delegate.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="Pegasus.Library.PenModeEventArgs"/> instance containing the event data.</param>
		internal void RaisePenModeChange( Object sender, PenModeEventArgs args )
		{
			if ( penModeChange != null )
				penModeChange( sender, args );
		}
		#endregion
		#endregion

		private void CheckEnabled()
		{
			if ( !Enabled )
				throw new PenExceptions.PenNotEnabledException( StringHelper.DecodeBase64( "QwBvAG0AcABvAG4AZQBuAHQAIABpAHMAIABuAG8AdAAgAEUAbgBhAGIAbABlAGQALgAgAFMAZQB0ACAAdABoAGUAIABFAG4AYQBiAGwAZQBkACAAcAByAG8AcABlAHIAdAB5ACAAdABvACAAdAByAHUAZQAuAA==" ) );
		}
	}
}
