/*
 * Wraps two native libraries behind one static class shared by every registered PegasusPen:
 * PegRouteApi for the live receiver and PegDLApi for downloading stored pages. Register on the
 * first pen loads the libraries and initializes the router. Unregister on the last pen shuts
 * everything down, so the pens list acts as a reference count. Connect registers a receiver whose
 * events are addressed to the PenEventForm window, and the On* methods fan events out to every
 * pen. Downloads go through RequestData, whose callback stores progress and errors in static
 * fields; the fetched pages become PointState lists that CreateStrokes and CreateRawStrokes split
 * into strokes at points whose State is 3.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Microsoft.Ink;
using Pegasus.Components;
using Pegasus.Library;
using PegRouteInterop;
using static PegRouteInterop.PegRouteApi;
using PegDLInterop;
using PenExceptions;
using DeviceErrors;
using PegasusForms;

namespace PenInput
{
	internal static partial class PenDevice
	{
        /// <summary>
        /// Starts with no progress handler and with ReceiverHandle at uint.MaxValue, the sentinel
        /// that Connect and Shutdown read as no receiver registered.
        /// </summary>
        static PenDevice()
        {
            Report = null;
            ReceiverHandle = uint.MaxValue;
        }

        /// <summary>
        /// Guarded by librariesLoaded, so repeated calls from Initialize and OpenDevice do nothing.
        /// Both libraries get a session name built from the common program files folder plus a
        /// Base64-encoded subfolder.
        /// </summary>
        private static void LoadLibraries()
        {
            if (librariesLoaded)
            {
                return;
            }

            var programFilesDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles);
            var dllDir = programFilesDir + StringHelper.DecodeBase64("XABQAGUAZwBhAHMAdQBzACAAUwBoAGEAcgBlAGQAXAA=");

            PegRouteApi.SetSessionName(dllDir + StringHelper.DecodeBase64(""));
            // If the PegDLApi call throws, the PegRouteApi session name already set is cleared
            // before rethrowing. librariesLoaded stays false, so the next call starts from scratch
            // instead of finding one library set and the other not.
            try
            {
                PegDLApi.SetSessionName(dllDir + StringHelper.DecodeBase64(""));
            }
            catch (Exception)
            {
                PegRouteApi.SetSessionName("");
                throw;
            }

            librariesLoaded = true;
        }

        /// <summary>
        /// Clears both session names in the reverse order of LoadLibraries and resets the flag. It
        /// does nothing when nothing is loaded, so failure and shutdown paths may call it freely.
        /// </summary>
        private static void UnloadLibraries()
        {
            if (!librariesLoaded)
            {
                return;
            }

            PegDLApi.SetSessionName("");
            PegRouteApi.SetSessionName("");
            librariesLoaded = false;
        }

        /// <summary>
        /// OnConnect clears both flags; ReadNotebook sets HasDownloadedData and clears HasNewData
        /// after a download.
        /// </summary>
        public static bool HasDownloadedData = false;
        public static bool HasNewData = false;

        /// <summary>
        /// Register and Unregister use its count to decide when to initialize and when to shut
        /// down, and every On* method raises its event on each entry.
        /// </summary>
        private static List<PegasusPen> pens = new List<PegasusPen>();
        /// <summary>
        /// Created by Initialize and closed by Shutdown; Connect passes its window handle to the
        /// router together with PenEventMessage.
        /// </summary>
        private static PenEventForm eventForm = null;
        private static bool librariesLoaded = false;

        /// <summary>
        /// Set only when HCTInitEx returns 0; Connect refuses to run without it. ReceiverFocused is
        /// set once HCTSetFocus succeeds, and Shutdown unregisters the receiver only when it is
        /// true.
        /// </summary>
        internal static bool Initialized = false;
        internal static bool ReceiverFocused = false;

        /// <summary>
        /// Reset by RequestData before each transfer and written by OnTransferEvent; a nonzero
        /// value after the transfer makes RequestData throw.
        /// </summary>
        private static uint transferError = 0;

        /// <summary>
        /// Receives the value of each type 0 transfer event; while it is null those events are
        /// ignored.
        /// </summary>
        public static PenReportHandler Report;

        public const int PenEventMessage = 1024;
        public const int PenStatusMessage = 1025;


        /// <summary>
        /// uint.MaxValue means no receiver is registered; HCTRegisterReceiver writes the real
        /// handle here by ref.
        /// </summary>
        public static uint ReceiverHandle;
		
		private const float PixelsPerMillimeter = 47.244095f;
		private const float HimetricScale = 2.1166666f;
		private const float DeviceResolution = 10500f;

        /// <summary>
        /// The first registration initializes the router. If Initialize throws, the pen is not
        /// added and the list stays empty, so the next Register tries again.
        /// </summary>
        public static void Register(PegasusPen pen)
        {
            if (pens.Count == 0)
            {
                Initialize();
            }

            pens.Add(pen);
        }

        /// <summary>
        /// Removing the last pen shuts the device down. The finally block drops the pen even if
        /// Shutdown throws; Shutdown resets its own state in any case, so a later Register starts a
        /// fresh Initialize.
        /// </summary>
        public static void Unregister(PegasusPen pen)
        {
            try
            {
                if (pens.Count == 1)
                {
                    Shutdown();
                }
            }
            finally
            {
                pens.Remove(pen);
            }
        }

        /// <summary>
        /// As in the other parameter getters, value starts at 0 and the status returned by
        /// HCTGetParameter is not checked, so the caller gets whatever value holds after the call.
        /// Any nonzero value counts as connected.
        /// </summary>
        internal static bool IsPenConnected()
        {
            uint value = 0;
            PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterPenConnected, ref value);

            if (value == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        internal static uint GetSleepTimeout()
        {
            uint value = 0;
            PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterSleepTimeout, ref value);
            return value;
        }

        /// <summary>
        /// Writes straight through to the receiver and discards the returned status, like every
        /// setter here.
        /// </summary>
        internal static void SetSleepTimeout(uint timeout)
        {
            PegRouteApi.HCTSetParameter(ReceiverHandle, ParameterSleepTimeout, timeout);
        }

        /// <summary>
        /// The raw parameter is cast without a range check, so a value outside BatteryStatus comes
        /// back as an unnamed enum value; the PenMode and DevicePosition getters behave the same
        /// way.
        /// </summary>
        internal static BatteryStatus GetBatteryStatus()
        {
            uint value = 0;
            PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterBatteryStatus, ref value);

            return (BatteryStatus)value;
        }

        internal static uint GetPowerSetting()
        {
            uint value = 0;
            PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterPowerSetting, ref value);

            return value;
        }

        internal static uint GetDeviceVersion()
        {
            uint value = 0;
            PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterDeviceVersion, ref value);

            return value;
        }

        internal static uint GetProductId()
        {
            uint value = 0;
            PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterProductId, ref value);

            return value;
        }

        internal static uint GetPort()
        {
            uint value = 0;
            PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterPort, ref value);

            return value;
        }

        internal static uint GetMouseResolution()
        {
            uint value = 0;
            PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterMouseResolution, ref value);

            return value;
        }

        internal static bool IsOrientationSupported()
        {
            uint value = 0;
            PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterOrientationSupport, ref value);

            return value != 0;
        }

        internal static bool IsSoundEnabled()
        {
            uint value = 0;
            PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterSound, ref value);

            if (value == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

		/// <summary>
		/// Maps true to 1 and false to 0, the encoding that IsSoundEnabled reads back as nonzero or
		/// zero.
		/// </summary>
		internal static void SetSoundEnabled(bool enabled)
		{
			uint value = 0;
			if (enabled)
			{
				value = 1;
			}

            PegRouteApi.HCTSetParameter(ReceiverHandle, ParameterSound, value);
		}

		internal static void SetHoverEnabled(bool enabled)
		{
			uint value = 0;
			if (enabled)
			{
				value = 1;
			}

			PegRouteApi.HCTSetParameter(ReceiverHandle, ParameterHover, value);
		}

		internal static Pegasus.Library.PenMode GetPenMode()
		{
			uint value = 0;
			PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterPenMode, ref value);

			return (Pegasus.Library.PenMode)value;
		}

		internal static void SetPenMode(Pegasus.Library.PenMode mode)
		{
			PegRouteApi.HCTSetParameter(ReceiverHandle, ParameterPenMode, (uint)mode);
		}

		internal static Pegasus.Library.PenMode GetDefaultPenMode()
		{
			uint value = 0;
			PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterDefaultPenMode, ref value);

			return (Pegasus.Library.PenMode)value;
		}

		internal static void SetDefaultPenMode(Pegasus.Library.PenMode mode)
		{
			PegRouteApi.HCTSetParameter(ReceiverHandle, ParameterDefaultPenMode, (uint)mode);
		}

		internal static Pegasus.Library.DevicePosition GetDevicePosition()
		{
			uint value = 0;
			PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterDevicePosition, ref value);

			return (Pegasus.Library.DevicePosition)value;
		}

		internal static void SetDevicePosition(Pegasus.Library.DevicePosition position)
		{
			PegRouteApi.HCTSetParameter(ReceiverHandle, ParameterDevicePosition, (uint)position);
		}

		internal static uint GetWorkAreaHeight()
		{
			uint value = 0;
			PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterWorkAreaHeight, ref value);

			return value;
		}

		internal static void SetWorkAreaHeight(uint value)
		{
			PegRouteApi.HCTSetParameter(ReceiverHandle, ParameterWorkAreaHeight, value);
		}

		internal static uint GetWorkAreaWidth()
		{
			uint value = 0;
			PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterWorkAreaWidth, ref value);

			return value;
		}

		internal static void SetWorkAreaWidth(uint value)
		{
			PegRouteApi.HCTSetParameter(ReceiverHandle, ParameterWorkAreaWidth, value);
		}

		internal static uint GetWorkAreaOffset()
		{
			uint value = 0;
			PegRouteApi.HCTGetParameter(ReceiverHandle, ParameterWorkAreaOffset, ref value);

			return value;
		}

		internal static void SetWorkAreaOffset(uint value)
		{
			PegRouteApi.HCTSetParameter(ReceiverHandle, ParameterWorkAreaOffset, value);
		}

		/// <summary>
		/// The struct is sent with ProtocolVersion holding its own marshalled size and ApiVersion
		/// preset to 3. The method returns ApiVersion as it stands after HCTGetVersion, which stays
		/// 3 unless the call writes another value.
		/// </summary>
		internal static uint GetApiVersion()
		{
			PegRouteVersionInfo versionInfo;
			versionInfo = new PegRouteVersionInfo();
			versionInfo.ProtocolVersion = (uint)Marshal.SizeOf(typeof(PegRouteVersionInfo));
			versionInfo.ApiVersion = 3;

			PegRouteApi.HCTGetVersion(ref versionInfo);

            return versionInfo.ApiVersion;
		}

		/// <summary>
		/// One PenEventArgs instance is shared by every pen, and each pen is passed as its own
		/// sender. Handlers must not call Register or Unregister during dispatch: changing pens
		/// inside the foreach makes the enumeration throw InvalidOperationException.
		/// </summary>
		internal static void OnPenDown(int x, int y)
		{
			PenEventArgs args = new PenEventArgs();
			args.x = x;
			args.y = y;

			foreach (PegasusPen pen in pens)
			{
				pen.RaisePenDown(pen, args);
			}
		}

		internal static void OnPenMove(int x, int y)
		{
			PenEventArgs args = new PenEventArgs();
			args.x = x;
			args.y = y;

			foreach (PegasusPen pen in pens)
			{
				pen.RaisePenMove(pen, args);
			}
		}

		internal static void OnPenUp(int x, int y)
		{
			PenEventArgs args = new PenEventArgs();
			args.x = x;
			args.y = y;

			foreach (PegasusPen pen in pens)
			{
				pen.RaisePenUp(pen, args);
			}
		}

		internal static void OnBatteryStatus(Pegasus.Library.BatteryStatus status)
		{
			BatteryStatusEventArgs args = new BatteryStatusEventArgs();
			args.Status = status;

			foreach (PegasusPen pen in pens)
			{
				pen.RaiseBatteryStatus(pen, args);
			}
		}

		/// <summary>
		/// Both data flags are cleared before the pens are notified, so connect handlers already
		/// see the reset state.
		/// </summary>
		internal static void OnConnect()
		{            
			HasDownloadedData = HasNewData = false;

			EventArgs args = new EventArgs();
			foreach (PegasusPen pen in pens)
			{
				pen.RaiseConnect(pen, args);
			}
		}

		internal static void OnDisconnect()
		{
			EventArgs args = new EventArgs();
			foreach (PegasusPen pen in pens)
			{
				pen.RaiseDisconnect(pen, args);
			}
		}

		internal static void OnDeviceReady()
		{
			EventArgs args = new EventArgs();
			foreach (PegasusPen pen in pens)
			{
				pen.RaiseLowSignal(pen, args);
			}
		}

		internal static void OnPenModeChange(PenMode mode)
		{
			PenModeEventArgs args = new PenModeEventArgs();
			args.Mode = mode;

			foreach (PegasusPen pen in pens)
			{
				pen.RaisePenModeChange(pen, args);
			}
		}

		/// <summary>
		/// Accepts 1 through 7 inclusive: 0 and 8 return false, while 1 and 7 return true.
		/// </summary>
		public static bool IsValidMode(int mode)
		{
			if (mode < 1 || mode > 7)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		public static Point ToScreenPoint(ref PegRouteEvent penEvent)
		{
			return new Point();
		}

		/// <summary>
		/// Loads the libraries before calling HCTInitEx(3). Any failure, thrown or returned,
		/// unloads them again and throws PenNotEnabledException, which leaves Initialized false and
		/// no event form created.
		/// </summary>
		internal static void Initialize()
		{
			LoadLibraries();

			uint result = 0;
			// Cleared up front, so a throw from either failure path leaves it false.
			Initialized = false;
			try
			{
				result = PegRouteApi.HCTInitEx(3);
			}
			catch
			{
				UnloadLibraries();
				throw new PenNotEnabledException(StringHelper.DecodeBase64(""));
			}

			if (result != 0)
			{
				Initialized = false;
				UnloadLibraries();
				throw new PenNotEnabledException(StringHelper.DecodeBase64("QwBhAG4AbgBvAHQAIABpAG4AaQB0AGkAYQBsAGkAegBlACAAUABlAGcAYQBzAHUAcwAgAG0AZQBzAHMAYQBnAGUAIABzAGUAcgB2AGUAcgAuACAAVgBlAHIAaQBmAHkAIABjAG8AcgByAGUAYwB0ACAAZAByAGkAdgBlAHIAIAB2AGUAcgBzAGkAbwBuACwAIABhAG4AZAAgAGQAcgBpAHYAZQByACAAbABvAGMAYQB0AGkAbwBuAA=="));
			}
			else
			{
				Initialized = true;
			}

			// Reached only after a successful init; Connect later needs the form's Handle for
			// receiver registration.
			eventForm = new PenEventForm();
		}

		/// <summary>
		/// The receiver is unregistered only when it is both focused and registered. The finally
		/// block resets the receiver fields, closes the form, unloads the libraries and clears
		/// Initialized even if HCTClose throws, returning to the state before the first Register.
		/// </summary>
		private static void Shutdown()
		{
			try
			{
				if (ReceiverFocused && ReceiverHandle != uint.MaxValue)
				{
					PegRouteApi.HCTUnregisterReceiver(ReceiverHandle);
				}

				PegRouteApi.HCTClose();
			}
			finally
			{
				ReceiverFocused = false;
				ReceiverHandle = uint.MaxValue;
				eventForm.Close();
				eventForm = null;

				UnloadLibraries();

                Initialized = false;
			}
		}

        /// <summary>
        /// Must follow a successful Initialize. Each step runs only when needed: the receiver is
        /// registered only while ReceiverHandle still holds the sentinel, and the port is reopened
        /// only when HCTIsConnected reports 0. Focus is set last. Any nonzero status throws
        /// PenNotEnabledException with the status, cut to ushort, appended.
        /// </summary>
        internal static void Connect()
        {
            if (!Initialized)
            {
                throw new PenNotEnabledException(StringHelper.DecodeBase64("UABlAGcAYQBzAHUAcwAgAEMAbwByAGUAIABjAG8AbQBwAG8AbgBlAG4AdAAgAGkAcwAgAG4AbwB0ACAAaQBuAGkAdABpAGEAbABpAHoAZQBkAC4AIABTAGUAdAAgAEUAbgBhAGIAbABlAGQAIABwAHIAbwBwAGUAcgB0AHkAIAB0AG8AIAB0AHIAdQBlAC4A"));
            }

            ushort result;

            if (ReceiverHandle == uint.MaxValue)
            {
                PegRouteReceiverRegistration registration;
                registration.ReceiverId = 16;
                registration.EventMask = 1;
                // The window handle and message tell the router where to deliver receiver events;
                // on success HCTRegisterReceiver replaces the sentinel in ReceiverHandle.
                registration.WindowHandle = eventForm.Handle;
                registration.WindowMessage = PenEventMessage;

                result = (ushort)PegRouteApi.HCTRegisterReceiver(ref registration, ref ReceiverHandle);
                if (result != 0)
                    throw new PenNotEnabledException(StringHelper.DecodeBase64("UABlAGcAYQBzAHUAcwAgAEwAaQBiAHIAYQByAHkAIABFAHIAcgBvAHIAOgAgAEMAYQBsAGwAIAB0AG8AIABIAEMAVABSAGUAZwBpAHMAdABlAHIAUgBlAGMAZQBpAHYAZQByACAAZgBhAGkAbABlAGQALgAgAFIAZQB0AHUAcgBuAGUAZAAgAFIAZQBzAHUAbAB0ADoAIAA=") + result.ToString());
            }

            if (PegRouteApi.HCTIsConnected() == 0)
            {
                // The port is closed first, so HCTPortOpen always starts from a closed port.
                PegRouteApi.HCTPortClose();

                result = (ushort)PegRouteApi.HCTPortOpen(0, 256, 0);
                if (result != 0)
                    throw new PenNotEnabledException(StringHelper.DecodeBase64("UABlAGcAYQBzAHUAcwAgAEwAaQBiAHIAYQByAHkAIABFAHIAcgBvAHIAOgAgAEMAYQBsAGwAIAB0AG8AIABIAEMAVABQAG8AcgB0AE8AcABlAG4AIABmAGEAaQBsAGUAZAAuACAAUgBlAHQAdQByAG4AZQBkACAAUgBlAHMAdQBsAHQAOgAgAA==") + result.ToString());
            }

            if (ReceiverHandle != uint.MaxValue)
            {
                result = (ushort)PegRouteApi.HCTSetFocus(ReceiverHandle);

                if (result == 0)
                {
                    // Marking the receiver focused lets Shutdown unregister it later. The pen mode
                    // parameter is then set to 0.
                    ReceiverFocused = true;

                    PegRouteApi.HCTSetParameter(ReceiverHandle, ParameterPenMode, 0);
                }
                else
                    throw new PenNotEnabledException(StringHelper.DecodeBase64("UABlAGcAYQBzAHUAcwAgAEwAaQBiAHIAYQByAHkAIABFAHIAcgBvAHIAOgAgAEMAYQBsAGwAIAB0AG8AIABIAEMAVABTAGUAdABGAG8AYwB1AHMAIABmAGEAaQBsAGUAZAAuACAAUgBlAHQAdQByAG4AZQBkACAAUgBlAHMAdQBsAHQAOgAgAA==") + result.ToString());
            }
        }

        /// <summary>
        /// Reports only the port state from HCTIsConnected; it checks neither Initialized nor
        /// ReceiverHandle.
        /// </summary>
        public static bool IsConnected()
        {
            if (PegRouteApi.HCTIsConnected() == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Needs only LoadLibraries, not Initialize. PMNTInit(13) must return 0 before
        /// PMNTOpenDevice is tried, and each failure throws PenNotEnabledException with its status
        /// code appended.
        /// </summary>
        public static void OpenDevice()
        {
            LoadLibraries();

            uint device = 0;

            ushort result = (ushort)PegDLApi.PMNTInit(13);
            if (result == 0)
            {
                result = (ushort)PegDLApi.PMNTOpenDevice(ref device);
                if (result != 0)
                {
                    throw new PenNotEnabledException(StringHelper.DecodeBase64("RQByAHIAbwByACAAbwBwAGUAbgBpAG4AZwAgAHQAaABlACAAZABlAHYAaQBjAGUAOgAgAEUAcgByAG8AcgAgAEMAbwBkAGUAIAA9ACAA") + result.ToString());
                }
            }
            else
            {
                throw new PenNotEnabledException(StringHelper.DecodeBase64("RQByAHIAbwByACAAaQBuAGkAdABpAGEAbABpAHoAYQB0AGkAbwBuACAAdABoAGUAIABkAGUAdgBpAGMAZQA6ACAARQByAHIAbwByACAAQwBvAGQAZQAgAD0AIAA=") + result.ToString());
            }
        }

        /// <summary>
        /// Throws PenNotEnabledException with the code in the message when PMNTCloseDevice returns
        /// anything but 0.
        /// </summary>
        public static void CloseDevice()
        {
            uint result = PegDLApi.PMNTCloseDevice();

            if (result != 0)
            {
                throw new PenNotEnabledException(StringHelper.DecodeBase64("UABlAGcAYQBzAHUAcwAgAFAAZQBuACAARQByAHIAbwByADoAIABDAGwAbwBzAGUAIABkAGUAdgBpAGMAZQAgAG8AcABlAHIAYQB0AGkAbwBuACAAZgBhAGkAbABlAGQALgAgACAARQByAHIAbwByACAAQwBvAGQAZQA6AA==") + result.ToString());
            }
        }

        /// <summary>
        /// Inits, opens, erases and closes within one call. A status of 2 from PMNTOpenDevice does
        /// not abort: the erase still runs, but the closing PMNTCloseDevice is skipped. Any other
        /// nonzero status throws DeviceException.
        /// </summary>
        public static void EraseAllPages()
        {
            uint device = 0;
            ushort result = 0;
            bool closeDevice = true;

            result = (ushort)PegDLApi.PMNTInit(device);
            if (result != 0)
            {
                throw new PenNotEnabledException(StringHelper.DecodeBase64("UABlAGcAYQBzAHUAcwAgAFAAZQBuACAAVAByAGEAbgBzAGYAZQByACAARQByAHIAbwByADoAIABQAE0ATgBUAEkAbgBpAHQAIABmAGEAaQBsAGUAZAAuACAAIABFAHIAcgBvAHIAIABDAG8AZABlADoA") + result.ToString());
            }

            result = (ushort)PegDLApi.PMNTOpenDevice(ref device);
            if (result != 0)
            {
                if (result == 2)
                    closeDevice = false;
                else
                    throw new DeviceException(result);
            }

            result = (ushort)PegDLApi.PMNTEraseAllPages();
            if (result != 0)
            {
                // When the erase fails, the device is closed before throwing, and the status of
                // that close is ignored.
                if (closeDevice)
                    PegDLApi.PMNTCloseDevice();
                throw new PenNotEnabledException(StringHelper.DecodeBase64("UABlAGcAYQBzAHUAcwAgAFAAZQBuACAAVAByAGEAbgBzAGYAZQByACAARQByAHIAbwByADoAIABFAHIAYQBzAGUAIABvAHAAZQByAGEAdABpAG8AbgAgAGYAYQBpAGwAZQBkAC4AIAAgAEUAcgByAG8AcgAgAEMAbwBkAGUAOgA=") + result.ToString());
            }

            if (closeDevice)
            {
                result = (ushort)PegDLApi.PMNTCloseDevice();
                if (result != 0)
                {
                    throw new PenNotEnabledException(StringHelper.DecodeBase64("RQByAHIAbwByADoAIABQAE0ATgBUAEMAbABvAHMAZQBEAGUAdgBpAGMAZQAgAGYAYQBpAGwAZQBkAC4AIAAgAEUAcgByAG8AcgAgAEMAbwBkAGUAOgA=") + result.ToString());
                }
            }
        }

        /// <summary>
        /// Resets transferError, then runs PMNTRequestData with request type 5 and OnTransferEvent
        /// as the callback. The check right after the call throws any error the callback stored by
        /// then. Otherwise the request's own status is returned, cut to ushort.
        /// </summary>
        private static ushort RequestData()
        {
            PegDLApi.DataCallback callback = new PegDLApi.DataCallback(OnTransferEvent);

            uint requestType = 5;

            transferError = 0;
            uint result = PegDLApi.PMNTRequestData(callback, requestType);
            if (transferError != 0)
            {
                throw new PenNotEnabledException(StringHelper.DecodeBase64("UABlAGcAYQBzAHUAcwAgAFAAZQBuACAAVAByAGEAbgBzAGYAZQByACAARQByAHIAbwByADoA") + transferError.ToString());
            }

            return (ushort)result;
        }

        /// <summary>
        /// Type 0 forwards value to Report and type 2 records value as the transfer error; every
        /// other type is ignored. Each path returns true.
        /// </summary>
        private static bool OnTransferEvent(uint eventType, uint value, uint reserved)
        {
			switch (eventType)
			{
				case 0:
					if (Report != null)
						Report((int)value);
					break;

				case 2:
					transferError = value;
					break;
				default:
					return true;
			}

			return true;
        }

        /// <summary>
        /// Downloads every stored page as a list of PointState records, with pages numbered from 1
        /// up to the count PMNTGetPageCount reports. The status from RequestData is not checked
        /// here, though a transfer error still throws.
        /// </summary>
        internal static List<List<PointState>> ReadPages()
        {
            var ret = new List<List<PointState>>();

            RequestData();

            uint pageCount = 0;
            PegDLApi.PMNTGetPageCount(ref pageCount);

            // Reused across pages; PMNTGetPage overwrites it by ref with each page's point count.
            uint pointCount = 0;
            PointState state = new PointState();

            for (uint i = 1; i <= pageCount; i++)
            {
                var page = new List<PointState>();
                ret.Add(page);

                IntPtr pageData;
                // A failing page throws, and the pages already read are lost with ret.
                if(PegDLApi.PMNTGetPage(i, out pageData, ref pointCount) != 0)
                {
                    throw new System.Exception(StringHelper.DecodeBase64("UABNAE4AVABHAGUAdABQAGEAZwBlACAARQByAHIAbwByACAAIAA6AA=="));
                }

                // The buffer holds pointCount PointState structs back to back. Each is copied out
                // with PtrToStructure, and the pointer then advances by the marshalled size: with
                // a 12-byte struct, the third point starts 24 bytes in.
                var pointer = pageData;

                for (int j = 0; j < pointCount; j++)
                {
                    state = (PointState)Marshal.PtrToStructure(pointer, typeof(PointState));
                    page.Add(state);
                    pointer = (IntPtr)((long)pointer + Marshal.SizeOf(typeof(PointState)));
                }

                // The native buffer is released only after all of its points have been copied into
                // managed structs.
                PegDLApi.PMNTFreePage(pageData);
            }

            return ret;
        }

        /// <summary>
        /// Runs the same page loop as ReadPages, but pageCount is fetched only when RequestData
        /// returns 0, so a nonzero status yields an empty Notebook. Each Note carries productId,
        /// which CreateRawStrokes later uses to choose its X offset.
        /// </summary>
        internal static Notebook ReadNotebook(uint productId)
        {
            uint pageCount = 0;

            ushort result = RequestData();
            if (result == 0)
            {
                PegDLApi.PMNTGetPageCount(ref pageCount);
            }

            uint pointCount = 0;
            PointState state = new PointState();

            var ret = new Notebook();

            for (uint i = 1; i <= pageCount; i++)
            {
                var n = new Note();
                n.ProductID = productId;
                ret.Notes.Add(n);

                IntPtr pageData;
                if (PegDLApi.PMNTGetPage(i, out pageData, ref pointCount) != 0)
                {
                    throw new System.Exception(StringHelper.DecodeBase64("UABNAE4AVABHAGUAdABQAGEAZwBlACAARQByAHIAbwByACAAIAA6AA=="));
                }

                var pointer = pageData;

                for (int j = 0; j < pointCount; j++)
                {
                    state = (PointState)Marshal.PtrToStructure(pointer, typeof(PointState));
                    n.Data.Add(state);
                    pointer = (IntPtr)((long)pointer + Marshal.SizeOf(typeof(PointState)));
                }

                // Only a return of exactly 1 marks the note's data as flipped.
                if (PegDLApi.PMNTIsPageFlipped(i) == 1)
                    n.IsDataFlipped = true;

                PegDLApi.PMNTFreePage(pageData);
            }

            // Set after the loop without checking pageCount, so they change even when no pages
            // came back.
            HasDownloadedData = true;
            HasNewData = false;

            return ret;
        }

        /// <summary>
        /// Points with State 1 or 2 are collected in order. A State 3 point closes a stroke made of
        /// every point since the previous State 3 point, not counting the State 3 point itself.
        /// </summary>
        internal static Strokes CreateStrokes(Ink ink, Note note)
        {
            // With the default prepend order, Translate is applied before Scale to each point, so
            // x becomes (x + 4960.63) * 2.1166666 and y becomes y * 2.1166666. A device point (0,
            // 100) ends at about (10500, 212).
            Matrix transform = new Matrix();
            transform.Scale(HimetricScale, HimetricScale);
            transform.Translate(4960.63f, 0);

            Strokes strokes = ink.CreateStrokes();

            Point[] points = new Point[note.Data.Count];
            int pos = 0;
            int start = -1;

            foreach (PointState state in note.Data)
            {
                if (state.State == 1)
                {
                    points[pos].X = (int)state.x;
                    points[pos].Y = (int)state.y;
                }

                else if (state.State == 2)
                {
                    points[pos].X = (int)state.x;
                    points[pos].Y = (int)state.y;
                }

                else if (state.State == 3)
                {
                    // Trace: with start at -1, States 1, 2 and 2 at pos 0 to 2 and State 3 at pos
                    // 3 give a length of 3 - (-1) - 1 = 3, copying points 0 to 2. start then
                    // becomes 3, so the next stroke begins at pos 4.
                    var array = new Point[pos - start - 1];
                    Array.Copy(points, start + 1, array, 0, pos - start - 1);

                    var stroke = ink.CreateStroke(array);
                    stroke.DrawingAttributes.Width = 20;
                    stroke.Transform(transform);
                    strokes.Add(stroke);
                    start = pos;
                }

                pos++;
            }

            return strokes;
        }

        /// <summary>
        /// Splits strokes the same way as CreateStrokes but keeps points in device units, putting
        /// the placement in the RawStrokes header instead: X offset 5000 (5500 when ProductID is
        /// 44), Y offset 0, angle 0 and DPIx1000 1200000.
        /// </summary>
        internal static RawStrokes CreateRawStrokes(Note note)
        {
            RawStrokes rawStrokes = new RawStrokes();
            rawStrokes.DeviceAngle = 0;
            rawStrokes.DeviceOffsetX = 5000;
            rawStrokes.DeviceOffsetY = 0;
            rawStrokes.DPIx1000 = 1200000;

            if (note.ProductID == 44)
            {
                rawStrokes.DeviceOffsetX = 5500;
            }

            Point[] points = new Point[note.Data.Count];
            int pos = 0;
            int start = -1;

            foreach (PointState state in note.Data)
            {
                if (state.State == 1)
                {
                    points[pos].X = (int)state.x;
                    points[pos].Y = (int)state.y;
                }

                else if (state.State == 2)
                {
                    points[pos].X = (int)state.x;
                    points[pos].Y = (int)state.y;
                }

                else if (state.State == 3)
                {
                    var rawStroke = new RawStroke(pos - start - 1);
                    Array.Copy(points, start + 1, rawStroke.Points, 0, pos - start - 1);
                    // Strokes with zero or one point are dropped here, whereas CreateStrokes keeps
                    // every stroke it closes.
                    if (rawStroke.Points.Length > 1)
                        rawStrokes.Items.Add(rawStroke);
                    start = pos;
                }

                pos++;
            }

            return rawStrokes;
        }

        /// <summary>
        /// Serializes the ink in Base64InkSerializedFormat, trims trailing zero bytes and decodes
        /// what remains as UTF-8, skipping the first seven bytes.
        /// </summary>
        internal static void InkToString(Ink ink, ref string text)
        {
            byte[] bytes = ink.Save(PersistenceFormat.Base64InkSerializedFormat);

            // Start at the end and find the last non-zero byte.
            int size = bytes.Length - 1;
            for (; size >= 0; size--)
            {
                if (bytes[size] != 0)
                {
                    break;
                }
            }

            // Turns the last index into a count. For a 20-byte buffer whose last three bytes are
            // 0, the loop stops at index 16 and size becomes 17, so GetString decodes bytes 7
            // through 16, ten bytes in all. If fewer than seven bytes remain, the count is
            // negative and GetString throws ArgumentOutOfRangeException.
            size++;

            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            text = encoding.GetString(bytes, 7, size - 7);
        }

	}
}
