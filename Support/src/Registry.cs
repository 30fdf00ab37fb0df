using System;
using Microsoft.Win32;

namespace Support
{
	/// <summary>
	/// Application registry container
	/// </summary>
	public class Registry
	{
		/// <summary>
		/// Adds application to the current user autorun section
		/// </summary>
		public static bool AddApplicationToAutorun( string ApplicationName, string ExecutableFileName )
		{
			try
			{
				// Per-user Run key, opened writable. OpenSubKey returns null when the key is
				// absent.
				RegistryKey Reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
				if (Reg == null) return false;
				// The path is quoted so spaces in it are not split at logon. An existing value
				// with the same name is overwritten.
				Reg.SetValue(ApplicationName, "\"" + ExecutableFileName + "\"", RegistryValueKind.String);
				Reg.Flush();
				Reg.Close();

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Removes application from the current user autorun section
		/// </summary>
		public static bool RemoveApplicationFromAutorun( string ApplicationName )
		{
			try
			{
				RegistryKey Reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
				if (Reg == null) return false;
				// DeleteValue throws when the name is missing; the catch turns that into false.
				Reg.DeleteValue(ApplicationName);
				Reg.Flush();
				Reg.Close();

				return true;
			}
			catch
			{
				return false;
			}

		}

		/// <summary>
		/// Removes application from the local machine autorun section
		/// </summary>
		public static bool RemoveApplicationFromAutorun_LocalMachine( string ApplicationName )
		{
			try
			{
				// Writable access under LocalMachine needs administrator rights. Without them the
				// open throws and the method returns false.
				RegistryKey Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
				if (Reg == null) return false;
				Reg.DeleteValue(ApplicationName);
				Reg.Flush();
				Reg.Close();

				return true;
			}
			catch
			{
				return false;
			}

		}


    }
}
