/*
 * Imports four functions from gameuxinstallhelper.dll for registering a game with the Windows Game
 * Explorer, removing it, and looking up or generating its instance GUID. Each returns an int
 * status code, and the GUID is passed by reference or returned through an out parameter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace Support.GameUxInstallHelperWinApi {
	static internal class NativeMethods {
		[DllImport("gameuxinstallhelper.dll", CharSet = CharSet.Auto, BestFitMapping = false)]
		public extern static int AddToGameExplorer(string gdfBinPath, string gameInstallPath, GameInstallScope scope, [In] ref Guid instanceGuid);
		[DllImport("gameuxinstallhelper.dll")]
		public extern static int RemoveFromGameExplorer([In] ref Guid instanceGuid);
		[DllImport("gameuxinstallhelper.dll", CharSet = CharSet.Auto, BestFitMapping = false)]
		public extern static int RetrieveGUIDForApplication(string gdfBinPath, out Guid instanceGuid);
		[DllImport("gameuxinstallhelper.dll")]
		public extern static int GenerateGUID(out Guid instanceGuid);

		/// <summary>
		/// These are passed as the scope argument of AddToGameExplorer, so the numbers must match
		/// what the native library expects.
		/// </summary>
		public enum GameInstallScope : uint {
			CurrentUser = 2,
			AllUsers = 3
		}
	}
}
