#pragma warning disable 0169, 0414, 0067
#pragma warning disable 1570, 1591

using System;
using System.Runtime.InteropServices;

namespace PegDLInterop
{
	internal static partial class PegDLApi
	{
		public const int PegDLSetting01 = 13;
		public const int PegDLSetting02 = 0;
		public const int PegDLSetting03 = PegDLSetting02 + 1;
		public const int PegDLSetting04 = 2;
		public const int PegDLSetting05 = PegDLSetting04 + 1;
		public const int PegDLSetting06 = PegDLSetting05 + 1;
		public const int PegDLSetting07 = PegDLSetting06 + 1;
		public const int PegDLSetting08 = PegDLSetting07 + 1;
		public const int PegDLSetting09 = PegDLSetting08 + 1;
		public const int PegDLSetting10 = PegDLSetting09 + 1;
		public const int PegDLSetting11 = PegDLSetting10 + 1;
		public const int PegDLSetting12 = ( 1 << 4 );
		public const int PegDLSetting13 = ( 1 << 8 ) - 1;
		public const int PegDLSetting14 = 1 << 5;
		public const int PegDLSetting15 = 0;
		public const int PegDLSetting16 = PegDLSetting15 + 1;
		public const int PegDLSetting17 = PegDLSetting16 + 1;
		public const int PegDLSetting18 = 1;
		public const int PegDLSetting19 = PegDLSetting18 + 1;
		public const int PegDLSetting20 = PegDLSetting19 + 1;

		[DllImport("PegDL.dll", EntryPoint = "PMNTInit")]
		public static extern uint PMNTInit( uint p0 );
		[DllImport("PegDL.dll", EntryPoint = "PMNTOpenDevice")]
		public static extern uint PMNTOpenDevice( ref uint device );
		[DllImport("PegDL.dll", EntryPoint = "PMNTGetDeviceVersion")]
		public static extern uint PMNTGetDeviceVersion( ref PegDLApi.PegDLVersionInfo p0 );
		[DllImport("PegDL.dll", EntryPoint = "PMNTCloseDevice" )]
		public static extern uint PMNTCloseDevice();
		[DllImport("PegDL.dll", EntryPoint = "PMNTGetDLLVersion" )]
		public static extern uint PMNTGetDLLVersion();
		[DllImport("PegDL.dll", EntryPoint = "PMNTSaveBinaryData" )]
		public static extern void PMNTSaveBinaryData();
		[DllImport("PegDL.dll", EntryPoint = "PMNTRequestData" )]
		public static extern uint PMNTRequestData( PegDLApi.DataCallback callback, uint requestType );
		[DllImport("PegDL.dll", EntryPoint = "PMNTGetPageCount" )]
		public static extern uint PMNTGetPageCount( ref uint pageCount );
		[DllImport("PegDL.dll", EntryPoint = "PMNTGetPage" )]
		public static extern uint PMNTGetPage( uint page, out IntPtr pageData, ref uint pointCount );
		[DllImport("PegDL.dll", EntryPoint = "PMNTIsPageFlipped" )]
		public static extern int PMNTIsPageFlipped( uint page );
		[DllImport("PegDL.dll", EntryPoint = "PMNTGetTimeStamp" )]
		public static extern uint PMNTGetTimeStamp( uint p0, String p1, ref uint p2 );
		[DllImport("PegDL.dll", EntryPoint = "PMNTFreePage" )]
		public static extern uint PMNTFreePage( IntPtr pageData );
		[DllImport("PegDL.dll", EntryPoint = "PMNTEraseAllPages" )]
		public static extern uint PMNTEraseAllPages();
		[DllImport("PegDL.dll", EntryPoint = "PMNTSetRawMode" )]
		public static extern uint PMNTSetRawMode( int p0 );
		[DllImport("PegDL.dll", EntryPoint = "StartDownload" )]
		public static extern uint StartDownload( int p0 );

		public delegate bool DataCallback( uint eventType, uint value, uint reserved );

		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct PegDLVersionInfo
		{
			public System.Int16 PegDLMajor;
			public System.Int16 PegDLMinor;
			public System.Int16 PegDLBuild;
			public System.Int16 PegDLRevision;
			public System.Int16 PegDLModel;
			public System.Int16 PegDLSerial;
			public System.Int16 PegDLFlags;
			public System.Int16 PegDLReserved;
			public System.Int16 PegDLChecksum;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct PegDLRequestHeader
		{
			public System.Int16 ChannelId;
			public System.Int16 RequestCode;
			public System.Int16 RequestLength;
		}

		private static NativeInterop.NativeLibrary nativeLibrary = null;
		private static String sessionName = String.Empty;

		public static String GetSessionName()
		{
			return PegDLApi.sessionName;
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
