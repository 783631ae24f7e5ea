#pragma warning disable 0169, 0414, 0067
#pragma warning disable 1570, 1591

using System;
using System.Runtime.InteropServices;

namespace PegRouteInterop
{
	internal static class PegRouteApi
	{
		public const int PegRouteSetting01 = 19;
		public const int PegRouteSetting02 = -1;
		public const int PegRouteSetting03 = 0;
		public const int PegRouteSetting04 = 1;
		public const int PegRouteSetting05 = 2;
		public const int PegRouteSetting06 = 3;
		public const int PegRouteSetting07 = 4;
		public const int PegRouteSetting08 = 5;
		public const int PegRouteSetting09 = 6;
		public const int PegRouteSetting10 = 7;
		public const int PegRouteSetting11 = 8;
		public const int PegRouteSetting12 = 1;
		public const int EventPenDown = 1;
		public const int EventPenMove = 2;
		public const int EventPenUp = 3;
		public const int PegRouteSetting16 = 7;
		public const int EventLowSignal = 8;
		public const int PegRouteSetting18 = 9;
		public const int EventBatteryStatus = 16;
		public const int PegRouteSetting20 = 17;
		public const int EventConnect = 18;
		public const int EventDisconnect = 19;
		public const int PegRouteSetting23 = 20;
		public const int PegRouteSetting24 = 21;
		public const int PegRouteSetting25 = 22;
		public const int PegRouteSetting26 = 23;
		public const int EventPenModeChange = 24;
		public const int PegRouteSetting28 = 0x100;
		public const int PegRouteSetting29 = 0x200;
		public const int ParameterPort = 1;
		public const int ParameterDeviceVersion = 2;
		public const int ParameterBatteryStatus = 3;
		public const int ParameterProductId = 4;
		public const int ParameterMouseResolution = 7;
		public const int ParameterPenMode = 16;
		public const int ParameterDefaultPenMode = 17;
		public const int ParameterDevicePosition = 18;
		public const int ParameterHover = 19;
		public const int ParameterPenConnected = 20;
		public const int ParameterSound = 0x100;
		public const int ParameterSleepTimeout = ( ParameterSound + 1 );
		public const int ParameterPowerSetting = ( ParameterSound + 2 );
		public const int ParameterOrientationSupport = ( ParameterSound + 3 );
		public const int ParameterWorkAreaWidth = 0x111;
		public const int ParameterWorkAreaHeight = ( ParameterWorkAreaWidth + 1 );
		public const int ParameterWorkAreaOffset = 0x120;
		public const int PegRouteSetting47 = 0;
		public const int PegRouteSetting48 = 0xf;
		public const int PegRouteSetting49 = 0x1;
		public const int PegRouteSetting50 = 0x1e;
		public const int PegRouteSetting51 = 0x100;
		public const int PegRouteSetting52 = 0x1d;
		public const int PegRouteSetting53 = 0x1e;
		public const int PegRouteSetting54 = 0;
		public const int PegRouteSetting55 = 0;
		public const int PegRouteSetting56 = 1;
		public const int PegRouteSetting57 = 2;
		public const int PegRouteSetting58 = 3;
		public const int PegRouteSetting59 = 4;
		public const int PegRouteSetting60 = 5;
		public const int PegRouteSetting61 = 6;
		public const int PegRouteSetting62 = 7;
		public const int PegRouteSetting63 = 8;
		public const int PegRouteSetting64 = 9;
		public const int PegRouteSetting65 = 64;
		public const int PegRouteSetting66 = 129;
		public const int PegRouteSetting67 = 255;
		public const int PegRouteSetting68 = 1 << 0;
		public const int PegRouteSetting69 = 1 << 1;
		public const int PegRouteSetting70 = ( 1 << 2 );
		public const int PegRouteSetting71 = ( 1 << 2 );
		public const int PegRouteSetting72 = ( 1 << 2 );
		public const int PegRouteSetting73 = -1;
		public const int PegRouteSetting74 = 1;
		public const int PegRouteSetting75 = -1;

		[DllImport("PegRoute.dll", EntryPoint = "HCTInitEx")]
		public static extern uint HCTInitEx( uint p0 );
		[DllImport("PegRoute.dll", EntryPoint = "HCTClose" )]
		public static extern uint HCTClose();
		[DllImport("PegRoute.dll", EntryPoint = "HCTPortOpen" )]
		public static extern uint HCTPortOpen( uint p0, uint p1, uint p2 );
		[DllImport("PegRoute.dll", EntryPoint = "HCTPortClose" )]
		public static extern uint HCTPortClose();
		[DllImport("PegRoute.dll", EntryPoint = "HCTIsConnected" )]
		public static extern int HCTIsConnected();
		[DllImport("PegRoute.dll", EntryPoint = "HCTRegisterReceiver" )]
		public static extern uint HCTRegisterReceiver( ref PegRouteApi.PegRouteReceiverRegistration registration, ref uint receiver );
		[DllImport("PegRoute.dll", EntryPoint = "HCTUnregisterReceiver" )]
		public static extern uint HCTUnregisterReceiver( uint receiver );
		[DllImport("PegRoute.dll", EntryPoint = "HCTGetFocus" )]
		public static extern uint HCTGetFocus();
		[DllImport("PegRoute.dll", EntryPoint = "HCTSetFocus" )]
		public static extern uint HCTSetFocus( uint receiver );
		[DllImport("PegRoute.dll", EntryPoint = "HCTRemoveFocus" )]
		public static extern uint HCTRemoveFocus( uint p0 );
		[DllImport("PegRoute.dll", EntryPoint = "HCTGetEvent" )]
		public static extern uint HCTGetEvent( uint receiver, ref PegRouteApi.PegRouteEvent penEvent );
		[DllImport("PegRoute.dll", EntryPoint = "HCTGetEvents" )]
		public static extern uint HCTGetEvents( uint p0, ref PegRouteApi.PegRouteEvent p1, ref int p2 );
		[DllImport("PegRoute.dll", EntryPoint = "HCTGetVersion" )]
		public static extern uint HCTGetVersion( ref PegRouteApi.PegRouteVersionInfo versionInfo );
		[DllImport("PegRoute.dll", EntryPoint = "HCTGetParameter" )]
		public static extern uint HCTGetParameter( uint receiver, int parameter, ref uint value );
		[DllImport("PegRoute.dll", EntryPoint = "HCTSetParameter" )]
		public static extern uint HCTSetParameter( uint receiver, int parameter, uint value );
		[DllImport("PegRoute.dll", EntryPoint = "HCTSmoothStroke" )]
		public static extern uint HCTSmoothStroke( ref System.Drawing.Point p0, int p1, ref System.Drawing.Point p2, ref int p3, uint p4 );

		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct PegRouteEvent
		{
			public ushort EventCode;
			public Int16 ParamOne;
			public Int16 ParamTwo;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct PegRouteVersionInfo
		{
			public uint ProtocolVersion;
			public uint FirmwareVersion;
			public uint HardwareVersion;
			public uint MinorVersion;
			public uint BuildNumber;
			public uint ReleaseId;
			public uint RevisionCode;
			public uint ApiVersion;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct PegRouteStatusInfo
		{
			public uint StatusFlags;
			public uint PointCount;
			public uint EventCount;
			public uint Timestamp;
			public uint Reserved;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct PegRouteDeviceInfo
		{
			public uint DeviceId;
			public uint DeviceMode;
			public uint DeviceType;
			public uint DeviceCount;
			public uint DeviceLength;
			public IntPtr DeviceHandle;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct PegRouteReceiverRegistration
		{
			public uint ReceiverId;
			public uint EventMask;
			public IntPtr WindowHandle;
			public int WindowMessage;
		}

		private static NativeInterop.NativeLibrary nativeLibrary = null;
		private static String sessionName = String.Empty;

		public static String GetSessionName()
		{
			return PegRouteApi.sessionName;
		}

		public static void SetSessionName( String value )
		{
			if ( nativeLibrary != null )
				nativeLibrary.Dispose();
			if ( value != String.Empty )
				nativeLibrary = new NativeInterop.NativeLibrary( value );
			sessionName = value;
		}
	}
}
