/*
 * Static helpers: native coredll calls for key state and process creation, a screen-orientation
 * test, feature switches, registry persistence and launching help. Each registry helper appends
 * keyName to the base path and creates that key before reading or writing. On any failure, reads
 * return the caller's default and writes return false, so callers never see an error code.
 * Integers are stored as strings and parsed back, while unsigned values are stored as DWORDs, so a
 * value must be read with the helper that matches the one that wrote it.
 */
using System;
using System.Windows.Forms;

namespace ZalraNix
{
	public class Utility
	{
		/// <summary>
		/// The trailing backslash lets keyName be appended directly; an empty keyName addresses
		/// this base key itself.
		/// </summary>
		const string BASE_REGISTRY_NAME = @"Software\ZalraNix\";
	
		[System.Runtime.InteropServices.DllImport("coredll.dll", CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		public static extern short GetAsyncKeyState(Keys vKey);

		public enum ScreenMode
		{
			NOT_SET = 0,
			PORTRAIT,
			LANDSCAPE
		};

		[System.Runtime.InteropServices.DllImport("CoreDll.DLL", SetLastError=true)]
		private static extern int CreateProcess(string imageName, string cmdLine, IntPtr lpProcessAttributes, IntPtr lpThreadAttributes, int boolInheritHandles, int dwCreationFlags, IntPtr lpEnvironment, IntPtr lpszCurrentDir, byte [] si, ProcessInfo pi);

		[System.Runtime.InteropServices.DllImport("CoreDll.DLL")]
		private static extern int GetLastError();

		/// <summary>
		/// Sequential layout makes the marshaller fill the four fields in the order of the native
		/// PROCESS_INFORMATION structure.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
		public class ProcessInfo
		{
			public IntPtr hProcess;
			public IntPtr hThread;
			public int ProcessId;
			public int ThreadId;
		};

		/// <summary>
		/// A square screen counts as landscape because the comparison is strict.
		/// </summary>
		public static bool GetIsPortraitMode()
		{
			return Screen.PrimaryScreen.Bounds.Width < Screen.PrimaryScreen.Bounds.Height;
		}

		/// <summary>
		/// Returns false, so MainForm's game list leaves out Rush Hour.
		/// </summary>
		public static bool GetRushHourEnabled()
		{
			bool enabled = false;

			return enabled;
		}

		public static bool GetRushHourBuildEnabled()
		{
			return false;
		}

		/// <summary>
		/// Example: a stored "3" returns 3, while a stored "abc", a missing value or a failed key
		/// creation returns defaultValue.
		/// </summary>
		public static int ReadIntFromRegistry(string keyName, string valueName, int defaultValue)
		{
			string registryKey = BASE_REGISTRY_NAME;
			registryKey += keyName;

			int result = 0;
			
			int err = PInvokeLibrary.Registry.CreateKey(registryKey);
			if (err != (int) PInvokeLibrary.Error.ERROR_SUCCESS)
			{
				return defaultValue;
			}
	
			string regValue = string.Empty;
			err = PInvokeLibrary.Registry.GetStringValue(registryKey, valueName, ref regValue);
			if (err != (int) PInvokeLibrary.Error.ERROR_SUCCESS)
			{
				return defaultValue;
			}

			try
			{
				result = System.Convert.ToInt32(regValue);
			}
			catch (System.Exception)
			{
				result = defaultValue;
			}

			return result;
		}

		/// <summary>
		/// Reads a DWORD value and parses no text, so it cannot read values written by
		/// WriteIntToRegistry.
		/// </summary>
		public static uint ReadUIntFromRegistry(string keyName, string valueName, uint defaultValue)
		{
			string registryKey = BASE_REGISTRY_NAME;
			registryKey += keyName;

			int err = PInvokeLibrary.Registry.CreateKey(registryKey);
			if (err != (int) PInvokeLibrary.Error.ERROR_SUCCESS)
			{
				return defaultValue;
			}
	
			uint dword = 0;
			err = PInvokeLibrary.Registry.GetDWORDValue(registryKey, valueName, ref dword);
			if (err != (int) PInvokeLibrary.Error.ERROR_SUCCESS)
			{
				return defaultValue;
			}

			return dword;
		}

		/// <summary>
		/// Writes the decimal text of intValue, which ReadIntFromRegistry parses back; returns
		/// false if either the key or the value could not be created.
		/// </summary>
		public static bool WriteIntToRegistry(string keyName, string valueName, int intValue)
		{
			string registryKey = BASE_REGISTRY_NAME;
			registryKey += keyName;

			int err = PInvokeLibrary.Registry.CreateKey(registryKey);
			if (err != (int) PInvokeLibrary.Error.ERROR_SUCCESS)
			{
				return false;
			}

			err = PInvokeLibrary.Registry.CreateValueString(registryKey, valueName, intValue.ToString());
			if (err != (int) PInvokeLibrary.Error.ERROR_SUCCESS)
			{
				return false;
			}

			return true;
		}

		public static bool WriteUIntToRegistry(string keyName, string valueName, uint uintValue)
		{
			string registryKey = BASE_REGISTRY_NAME;
			registryKey += keyName;

			int err = PInvokeLibrary.Registry.CreateKey(registryKey);
			if (err != (int) PInvokeLibrary.Error.ERROR_SUCCESS)
			{
				return false;
			}

			err = PInvokeLibrary.Registry.CreateValueDWORD(registryKey, valueName, uintValue);
			if (err != (int) PInvokeLibrary.Error.ERROR_SUCCESS)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the stored text, or defaultValue when the key cannot be created or the value
		/// cannot be read.
		/// </summary>
		public static string ReadStringFromRegistry(string keyName, string valueName, string defaultValue)
		{
			string registryKey = BASE_REGISTRY_NAME;
			registryKey += keyName;

			int err = PInvokeLibrary.Registry.CreateKey(registryKey);
			if (err != (int) PInvokeLibrary.Error.ERROR_SUCCESS)
			{
				return defaultValue;
			}
	
			string str = string.Empty;
			err = PInvokeLibrary.Registry.GetStringValue(registryKey, valueName, ref str);
			if (err != (int) PInvokeLibrary.Error.ERROR_SUCCESS)
			{
				return defaultValue;
			}

			return str;
		}

		public static bool WriteStringToRegistry(string keyName, string valueName, string stringValue)
		{
			string registryKey = BASE_REGISTRY_NAME;
			registryKey += keyName;

			int err = PInvokeLibrary.Registry.CreateKey(registryKey);
			if (err != (int) PInvokeLibrary.Error.ERROR_SUCCESS)
			{
				return false;
			}

			err = PInvokeLibrary.Registry.CreateValueString(registryKey, valueName, stringValue);
			if (err != (int) PInvokeLibrary.Error.ERROR_SUCCESS)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Builds the command line "ZalraNix.htm", or for a non-empty anchor such as "rules" builds
		/// "ZalraNix.htm#rules", and starts peghelp.exe with it. A zeroed 128-byte buffer is passed
		/// where the startup-information argument goes.
		/// </summary>
		public static bool ShowHelp(string anchor)
		{
			ProcessInfo processInfo = new ProcessInfo();
			byte[] pvoid = new byte[128];

			string str = MainForm.HELP_FILE;
			if (anchor != string.Empty)
			{
				str += "#";
				str += anchor;
			}

			int success = CreateProcess("peghelp.exe", str, IntPtr.Zero, IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero, pvoid, processInfo);

			return (success != (int) PInvokeLibrary.Error.ERROR_SUCCESS);
		}
	}
}
