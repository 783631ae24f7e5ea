using System;
using System.Runtime.InteropServices;

namespace NativeInterop
{
	/// <summary>
	/// Adds the driver's folder to the DLL search path on Windows until disposed. Elsewhere the
	/// runtime finds the libraries on its own, so nothing is changed.
	/// </summary>
	internal class NativeLibrary : IDisposable
	{
		[DllImport( "kernel32.dll", CharSet = CharSet.Unicode )]
		private static extern bool SetDllDirectory( string path );

		private static bool OnWindows
		{
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
		}

		public NativeLibrary( string folder )
		{
			if ( OnWindows )
				SetDllDirectory( folder );
		}

		public void Dispose()
		{
			if ( OnWindows )
				SetDllDirectory( null );
		}
	}
}
