// Stand-in for PInvokeLibrary.Registry and PInvokeLibrary.Error, the device's registry library.
// The work is done over Microsoft.Win32.Registry.CurrentUser. Each call returns an error code:
// Error.ERROR_SUCCESS (0) on success, a nonzero code on failure.
using System;
using Microsoft.Win32;

namespace PInvokeLibrary
{
	public enum Error
	{
		ERROR_SUCCESS = 0,
		ERROR_FILE_NOT_FOUND = 2,
		ERROR_INVALID_DATA = 13,
		ERROR_GEN_FAILURE = 31
	}

	public class Registry
	{
		public static int CreateKey(string keyName)
		{
			try
			{
				using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName))
				{
					return (key != null) ? (int) Error.ERROR_SUCCESS : (int) Error.ERROR_GEN_FAILURE;
				}
			}
			catch (Exception)
			{
				return (int) Error.ERROR_GEN_FAILURE;
			}
		}

		public static int GetStringValue(string keyName, string valueName, ref string stringValue)
		{
			object value;
			int err = GetValue(keyName, valueName, RegistryValueKind.String, out value);
			if (err == (int) Error.ERROR_SUCCESS)
			{
				stringValue = (string) value;
			}
			return err;
		}

		public static int GetDWORDValue(string keyName, string valueName, ref uint dwordValue)
		{
			object value;
			int err = GetValue(keyName, valueName, RegistryValueKind.DWord, out value);
			if (err == (int) Error.ERROR_SUCCESS)
			{
				dwordValue = unchecked((uint) (int) value);
			}
			return err;
		}

		public static int CreateValueString(string keyName, string valueName, string stringValue)
		{
			return SetValue(keyName, valueName, stringValue, RegistryValueKind.String);
		}

		public static int CreateValueDWORD(string keyName, string valueName, uint dwordValue)
		{
			return SetValue(keyName, valueName, unchecked((int) dwordValue), RegistryValueKind.DWord);
		}

		private static int GetValue(string keyName, string valueName, RegistryValueKind kind, out object value)
		{
			value = null;
			try
			{
				using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName))
				{
					if (key == null)
					{
						return (int) Error.ERROR_FILE_NOT_FOUND;
					}
					value = key.GetValue(valueName);
					if (value == null)
					{
						return (int) Error.ERROR_FILE_NOT_FOUND;
					}
					// A string value does not read as a DWORD, nor the reverse.
					bool isString = value is string;
					bool isDWord = value is int;
					if ((kind == RegistryValueKind.String && !isString) || (kind == RegistryValueKind.DWord && !isDWord))
					{
						return (int) Error.ERROR_INVALID_DATA;
					}
					return (int) Error.ERROR_SUCCESS;
				}
			}
			catch (Exception)
			{
				return (int) Error.ERROR_GEN_FAILURE;
			}
		}

		private static int SetValue(string keyName, string valueName, object value, RegistryValueKind kind)
		{
			try
			{
				using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName))
				{
					key.SetValue(valueName, value, kind);
					return (int) Error.ERROR_SUCCESS;
				}
			}
			catch (Exception)
			{
				return (int) Error.ERROR_GEN_FAILURE;
			}
		}
	}
}
