/*
 * Shared Windows Forms and Win32 helpers: pausing and resuming control painting, rescaling control
 * and menu images for the desktop DPI, and showing modal message dialogs that disable the owner
 * form until closed. Further helpers cover OS version checks, process memory and command lines via
 * WMI, an administrator check, string joining and hex conversion, colour and bitmap work, and
 * directory sizing, cleanup and resource extraction. The classes hold no state of their own.
 * Besides the framework, they call into NativeMethods, ResourcesWinApi, FXClass, DialogForm and
 * Log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Management;
using System.Media;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GameplayTimeTracker;
using Support.WinApi;

namespace Support
{
	internal static class SupportControls
	{
		/// <summary>
		/// The Windows WM_SETREDRAW message; wParam 0 stops a window from repainting and 1 lets it
		/// repaint again.
		/// </summary>
		private const int WmSetRedraw = 0x0B;

		/// <summary>
		/// Runs the action with painting off, so many changes are painted only once at the end.
		/// </summary>
		public static void SuspendControlDrawing(Control control, Action action)
		{
			try
			{
				DisableControlRedraw(control);
				action();
			}
			finally
			{
				// Runs in finally, so painting comes back on even when the action throws; Refresh
				// then repaints everything that changed while painting was off.
				EnableControlRedraw(control);
				control.Refresh();
			}
		}

		public static void DisableControlRedraw(Control control)
		{
			var message = Message.Create(control.Handle, WmSetRedraw, IntPtr.Zero, IntPtr.Zero);
			// The message goes straight to the default window procedure, bypassing the control's
			// own WndProc.
			NativeWindow.FromHandle(control.Handle).DefWndProc(ref message);
		}

		public static void EnableControlRedraw(Control control)
		{
			var message = Message.Create(control.Handle, WmSetRedraw, new IntPtr(1), IntPtr.Zero);
			NativeWindow.FromHandle(control.Handle).DefWndProc(ref message);
		}

		/// <summary>
		/// Replaces each image with a scaled copy and disposes the old one, then recurses into
		/// child controls. Each call scales from the current image, so calling it twice on the same
		/// tree enlarges the images twice. Example: at 144 DPI a 16x16 image becomes 24x24.
		/// </summary>
		public static void ScaleImagesInControl(Control targetControl, float desktopDpi)
		{
			// At the base 96 DPI the factor is 1, so nothing is rescaled.
			if ((int)desktopDpi == 96)
				return;

			Image oldImage;

			Button button = targetControl as Button;
			if (button != null)
			{
				if (button.Image != null)
				{
					oldImage = button.Image;
					button.Image = Drawing.GetScaledImage(oldImage,
						(int)(oldImage.Width * desktopDpi / 96), (int)(oldImage.Height * desktopDpi / 96));
					oldImage.Dispose();
				}
			}

			PictureBox picture = targetControl as PictureBox;
			// Only centred PictureBox images are rescaled; other size modes let the PictureBox do
			// its own sizing.
			if ((picture != null) && (picture.Image != null))
				if (picture.SizeMode == PictureBoxSizeMode.CenterImage)
				{
					oldImage = picture.Image;
					picture.Image = Drawing.GetScaledImage(oldImage,
						(int)(oldImage.Width * desktopDpi / 96), (int)(oldImage.Height * desktopDpi / 96));
					oldImage.Dispose();
				}

			foreach (var item in EnumerateComponents(targetControl))
			{
				ToolStripMenuItem menuItem = item as ToolStripMenuItem;
				// Items whose ImageScaling is None are not scaled by the ToolStrip, so their
				// images are enlarged here.
				if ((menuItem != null) && (menuItem.Image != null) && (menuItem.ImageScaling == ToolStripItemImageScaling.None))
				{
					oldImage = menuItem.Image;
					menuItem.Image = Drawing.GetScaledImage(oldImage,
						(int)(oldImage.Width * desktopDpi / 96), (int)(oldImage.Height * desktopDpi / 96));
					oldImage.Dispose();
				}
			}

			foreach (var item in targetControl.Controls)
				ScaleImagesInControl((Control)item, desktopDpi);
		}

		/// <summary>
		/// Uses reflection to read instance fields of the control's runtime type that hold a
		/// Component, such as designer-created menu items. This reaches menu items that are not in
		/// the Controls collection. Null fields are skipped.
		/// </summary>
		private static IEnumerable<System.ComponentModel.Component> EnumerateComponents(Control control)
		{
			return from field in control.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				where typeof(System.ComponentModel.Component).IsAssignableFrom(field.FieldType)
				select new { field, component = (System.ComponentModel.Component)field.GetValue(control) } into __
				where __.component != null
				select __.component;
		}
	}

	internal static class SupportMessages
	{
		/// <summary>
		/// The owner form is disabled while the dialog is open, and the finally block enables it
		/// again even if showing the dialog throws.
		/// </summary>
		public static void ShowInformationMessage(this Form ownerForm, string text)
		{
			try
			{
				// Returns the form that owns the dialog; when it is null, the dialog centres
				// itself on the screen.
				Form mainForm = FXClass.FormDisable(ownerForm);

				using (DialogForm dialogForm = new DialogForm())
				{
					dialogForm.DialogImage = GameplayTimeTracker.Properties.Resources.dialog_info_128;
					dialogForm.DialogText = text;
					// The button caption comes from the system's localised message-box strings, so
					// it follows the Windows display language.
					IntPtr ptr = NativeMethods.MB_GetString(0);
					dialogForm.actionButton1.Text = Marshal.PtrToStringUni(ptr);
					dialogForm.actionButton1.Image = GameplayTimeTracker.Properties.Resources.ok_64;
					dialogForm.actionButton1.DialogResult = DialogResult.OK;
					dialogForm.actionButton2.Hide();

					SystemSounds.Asterisk.Play();

					if (mainForm == null)
						dialogForm.StartPosition = FormStartPosition.CenterScreen;
					dialogForm.ShowDialog(mainForm);
				}
			}
			finally
			{
				FXClass.FormEnable(ownerForm);
			}
		}

		public static void ShowErrorMessage(this Form ownerForm, string text)
		{
			try
			{
				Form mainForm = FXClass.FormDisable(ownerForm);

				using (DialogForm dialogForm = new DialogForm())
				{
					dialogForm.DialogImage = GameplayTimeTracker.Properties.Resources.dialog_error_128;
					dialogForm.DialogText = text;
					IntPtr ptr = NativeMethods.MB_GetString(0);
					dialogForm.actionButton1.Text = Marshal.PtrToStringUni(ptr);
					dialogForm.actionButton1.Image = GameplayTimeTracker.Properties.Resources.ok_64;
					dialogForm.actionButton1.DialogResult = DialogResult.OK;
					dialogForm.actionButton2.Hide();

					SystemSounds.Hand.Play();

					if (mainForm == null)
						dialogForm.StartPosition = FormStartPosition.CenterScreen;
					dialogForm.ShowDialog(mainForm);
				}
			}
			finally
			{
				FXClass.FormEnable(ownerForm);
			}
		}

		/// <summary>
		/// Button 1 cancels and button 2 accepts. The method returns true only for OK; closing the
		/// dialog any other way returns false.
		/// </summary>
		public static bool ShowWarningMessage(this Form ownerForm, string text)
		{
			try
			{
				Form mainForm = FXClass.FormDisable(ownerForm);

				using (DialogForm dialogForm = new DialogForm())
				{
					dialogForm.DialogImage = GameplayTimeTracker.Properties.Resources.dialog_warning_128;
					dialogForm.DialogText = text;
					IntPtr ptr = NativeMethods.MB_GetString(1);
					dialogForm.actionButton1.Text = Marshal.PtrToStringUni(ptr);
					dialogForm.actionButton1.Image = GameplayTimeTracker.Properties.Resources.remove_64;
					dialogForm.actionButton1.DialogResult = DialogResult.Cancel;
					ptr = NativeMethods.MB_GetString(0);
					dialogForm.actionButton2.Text = Marshal.PtrToStringUni(ptr);
					dialogForm.actionButton2.Image = GameplayTimeTracker.Properties.Resources.ok_64;
					dialogForm.actionButton2.DialogResult = DialogResult.OK;

					SystemSounds.Exclamation.Play();

					if (mainForm == null)
						dialogForm.StartPosition = FormStartPosition.CenterScreen;
					return (dialogForm.ShowDialog(mainForm) == DialogResult.OK);
				}
			}
			finally
			{
				FXClass.FormEnable(ownerForm);
			}
		}

		/// <summary>
		/// Returns true only when Yes is chosen. No or closing the dialog gives false.
		/// </summary>
		public static bool ShowConfirmationMessage(this Form ownerForm, string text)
		{
			try
			{
				Form mainForm = FXClass.FormDisable(ownerForm);

				using (DialogForm dialogForm = new DialogForm())
				{
					dialogForm.DialogImage = GameplayTimeTracker.Properties.Resources.dialog_confirmation_128;
					dialogForm.DialogText = text;
					IntPtr ptr = NativeMethods.MB_GetString(6);
					dialogForm.actionButton1.Text = Marshal.PtrToStringUni(ptr);
					dialogForm.actionButton1.Image = GameplayTimeTracker.Properties.Resources.remove_64;
					dialogForm.actionButton1.DialogResult = DialogResult.No;
					ptr = NativeMethods.MB_GetString(5);
					dialogForm.actionButton2.Text = Marshal.PtrToStringUni(ptr);
					dialogForm.actionButton2.Image = GameplayTimeTracker.Properties.Resources.ok_64;
					dialogForm.actionButton2.DialogResult = DialogResult.Yes;

					SystemSounds.Question.Play();

					if (mainForm == null)
						dialogForm.StartPosition = FormStartPosition.CenterScreen;
					return (dialogForm.ShowDialog(mainForm) == DialogResult.Yes);
				}
			}
			finally
			{
				FXClass.FormEnable(ownerForm);
			}
		}

		/// <summary>
		/// Uses the standard MessageBox, with the third button as the default. Returns true for
		/// Yes, false for No, and null for Cancel or any other result.
		/// </summary>
		public static bool? ShowChoiceMessage(Form ownerForm, string text)
		{
			try
			{
				switch (MessageBox.Show(FXClass.FormDisable(ownerForm), text, System.Windows.Forms.Application.ProductName,
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3))
				{
					case DialogResult.Yes:
						return true;
					case DialogResult.No:
						return false;
					default:
						return null;
				}
			}
			finally
			{
				FXClass.FormEnable(ownerForm);
			}
		}
	}

	internal static class SupportOS
	{
		public static bool RunningWindowsVistaOrLaterVersion
		{
			get { return (Environment.OSVersion.Platform == PlatformID.Win32NT) && (Environment.OSVersion.Version.Major >= 6); }
		}

		public static bool RunningWindowsSevenOrLaterVersion
		{
			get
			{
				// Accepts any major version above 6, or 6 with a minor version of at least 1.
				// Example: 6.1 gives true here, while the Windows 8 check below needs 6.2.
				return (Environment.OSVersion.Platform == PlatformID.Win32NT) &&
					   ((Environment.OSVersion.Version.Major > 6) || ((Environment.OSVersion.Version.Major == 6) && (Environment.OSVersion.Version.Minor >= 1)));
			}
		}

		public static bool RunningWindowsEightOrLaterVersion
		{
			get
			{
				return (Environment.OSVersion.Platform == PlatformID.Win32NT) &&
					   ((Environment.OSVersion.Version.Major > 6) || ((Environment.OSVersion.Version.Major == 6) && (Environment.OSVersion.Version.Minor >= 2)));
			}
		}

		public static bool RunningWindowsTenOrLaterVersion
		{
			get { return (Environment.OSVersion.Platform == PlatformID.Win32NT) && (Environment.OSVersion.Version.Major >= 10); }
		}
	}

	internal static class SupportProcesses
	{
		/// <summary>
		/// Runs a full garbage collection and finalizers first, so that freed memory can be trimmed
		/// from the working set.
		/// </summary>
		public static void ReduceProcessMemoryWorkingSet()
		{
			GC.Collect(GC.MaxGeneration);
			GC.WaitForPendingFinalizers();
			Process p = Process.GetCurrentProcess();
			// Assigning the current maximum back is not a no-op: the setter sends the working-set
			// limits to the OS again.
			p.MaxWorkingSet = p.MaxWorkingSet;
		}

		/// <summary>
		/// Returns everything after the first quoted executable path, or null. Example: "C:\a.exe"
		/// "x.txt" finds the quote-space-quote sequence and skips its first two characters, giving
		/// "x.txt" with its quotes. A match at index 0, or no match at all, gives null.
		/// </summary>
		public static string GetProcessCommandLineArguments(uint processId)
		{
			string cmdLine = GetProcessCommandLine(processId);
			if (string.IsNullOrEmpty(cmdLine))
				return null;

			int index = cmdLine.IndexOf("\" \"");
			if (index > 0)
			{
				cmdLine = cmdLine.Substring(index + 2);
				return cmdLine;
			}
			return null;
		}

		/// <summary>
		/// Asks WMI for the process's CommandLine. Returns null when no process matches or the
		/// property is empty.
		/// </summary>
		private static string GetProcessCommandLine(uint processId)
		{
			string cmdLine = null;
			using (var searcher = new ManagementObjectSearcher(
				string.Format("SELECT CommandLine FROM Win32_Process WHERE ProcessId = {0}", processId)))
			{
				var objects = searcher.Get().GetEnumerator();
				if (objects.MoveNext())
				{
					ManagementBaseObject mO = objects.Current;
					cmdLine = mO["CommandLine"]?.ToString();
				}
			}
			return cmdLine;
		}
	}

	internal static class SupportSecurity
	{
		public static bool CurrentUserIsAdministrator()
		{
			try
			{
				using (var identity = WindowsIdentity.GetCurrent())
				{
					return (new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator));
				}
			}
			catch (Exception exc) when (!exc.GetType().Equals(typeof(OutOfMemoryException)))
			{
				Log.LogExceptionToFile(exc);
				return false;
			}
		}
	}

	internal static class ExtensionMethods
	{
		/// <summary>
		/// DoubleBuffered is a protected property, so it is set through reflection.
		/// </summary>
		public static void DoubleBuffered(this DataGridView dgv, bool setting)
		{
			Type dgvType = dgv.GetType();
			dgvType.GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dgv, setting, null);
		}

		/// <summary>
		/// Cuts the string to at most maxLength characters. Example: "abcdef" with 3 gives "abc". A
		/// null source throws.
		/// </summary>
		public static string LimitLength(this string source, int maxLength)
		{
			return (source.Length <= maxLength)
				? source
				: source.Substring(0, maxLength);
		}
	}

	internal static class SupportStrings
	{
		/// <summary>
		/// Skips null and whitespace-only values and trims the rest. Each kept value is prefixed
		/// with the separator, and the first separator is then removed. Example: Join(", ", "a", "
		/// ", " b ") builds ", a, b" and returns "a, b".
		/// </summary>
		public static string Join(string separator, params string[] values)
		{
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < values.Length; i++)
			{
				if (!string.IsNullOrWhiteSpace(values[i]))
				{
					builder.Append(separator);
					builder.Append(values[i].Trim());
				}
			}
			if (builder.Length > separator.Length)
				builder.Remove(0, separator.Length);
			return builder.ToString();
		}

		/// <summary>
		/// Clears and reuses the caller's builder. Line breaks are flattened, quotes are doubled
		/// and each value is quoted; a null value becomes an empty, unquoted field. Example: ["x",
		/// null, "a\"b"] gives "x",,"a""b".
		/// </summary>
		public static string JoinForCsv(StringBuilder builder, string[] values)
		{
			builder.Clear();
			for (int i = 0; i < values.Length; i++)
			{
				builder.Append(',');
				if (values[i] != null)
				{
					builder.Append('"');
					builder.Append(
						values[i].Replace("\r", string.Empty).Replace("\n", " ").Replace("\"", "\"\"").Trim());
					builder.Append('"');
				}
			}
			if (builder.Length > 1)
				builder.Remove(0, 1);
			return builder.ToString();
		}

		/// <summary>
		/// Reads two hex digits per byte, high digit first. Example: "1F" gives 1*16 + 15 = 31.
		/// Characters that are not hex digits are not rejected.
		/// </summary>
		public static byte[] BinHexStringToByteArray(string hex)
		{
			if ((hex.Length % 2) == 1)
				throw new Exception("The binary key cannot have an odd number of digits");

			int arrLength = hex.Length >> 1;
			byte[] arr = new byte[arrLength];
			for (int i = 0; i < arrLength; i++)
				arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + (GetHexVal(hex[(i << 1) + 1])));
			return arr;
		}

		public static string ByteArrayToBinHexString(byte[] bytes)
		{
			char[] hex = new char[bytes.Length << 1];
			for (int i = 0; i < bytes.Length; i++)
			{
				// Splits the byte into two 4-bit digits. Digits 0–9 are offset from '0' and 10–15
				// from 0x37, so 12 becomes 'C'. Example: 0x3C gives "3C"; the output is always
				// upper case.
				int rem = bytes[i] & 0x0F;
				int quot = bytes[i] >> 4;
				hex[i << 1] = (char)((quot > 9 ? 0x37 : 0x30) + quot);
				hex[(i << 1) + 1] = (char)((rem > 9 ? 0x37 : 0x30) + rem);
			}
			return new string(hex);
		}

		public static string NullIfEmpty(string value)
		{
			return !string.IsNullOrEmpty(value) ? value : null;
		}

		public static string NullIfWhiteSpace(string value)
		{
			return !string.IsNullOrWhiteSpace(value) ? value : null;
		}

		/// <summary>
		/// Converts one hex character by subtracting from its character code. Examples: '9' (57)
		/// minus 48 gives 9, 'F' (70) minus 55 gives 15, and 'f' (102) minus 87 gives 15.
		/// </summary>
		private static int GetHexVal(char hex)
		{
			int val = hex;
			return val - (val < 58 ? 48 : (val < 97 ? 55 : 87));
		}
	}

	internal static class Drawing
	{
		/// <summary>
		/// Produces lower-case "#rrggbb" and drops the alpha channel. Example: pure red gives
		/// "#ff0000".
		/// </summary>
		public static string ColorToHexString(Color value)
		{
			return string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B).ToLower();
		}

		/// <summary>
		/// Only the length is checked. Any string that is not 7 characters long gives Transparent,
		/// the first character is ignored, and non-hex digits make Convert throw.
		/// </summary>
		public static Color ColorFromHexString(string value)
		{
			if (value.Length != 7)
				return Color.Transparent;
			int r = Convert.ToInt32(value.Substring(1, 2), 16);
			int g = Convert.ToInt32(value.Substring(3, 2), 16);
			int b = Convert.ToInt32(value.Substring(5, 2), 16);
			return Color.FromArgb(r, g, b);
		}

		/// <summary>
		/// Each channel is multiplied and then clamped at 255. Example: (200,100,50) scaled by 1.5
		/// gives (255,150,75).
		/// </summary>
		public static Color GetScaledColor(Color color, float scale)
		{
			int r = Convert.ToInt32(color.R * scale);
			int g = Convert.ToInt32(color.G * scale);
			int b = Convert.ToInt32(color.B * scale);
			return Color.FromArgb((r > 255) ? 255 : r, (g > 255) ? 255 : g, (b > 255) ? 255 : b);
		}

		/// <summary>
		/// A ratio of 0 gives color1 and 1 gives color2. Convert.ToByte rounds half to even, so 0.5
		/// between 0 and 255 gives 127.5, which rounds to 128. A ratio outside 0–1 can leave the
		/// byte range and throw.
		/// </summary>
		public static Color GetInterpolatedColor(Color color1, Color color2, double ratio)
		{
			return Color.FromArgb(
				Convert.ToByte(color1.R + (color2.R - color1.R) * ratio),
				Convert.ToByte(color1.G + (color2.G - color1.G) * ratio),
				Convert.ToByte(color1.B + (color2.B - color1.B) * ratio));
		}

		/// <summary>
		/// Always returns a new bitmap owned by the caller, even when no resizing is needed. A null
		/// image gives null.
		/// </summary>
		public static Bitmap GetScaledImage(Image image, int width, int height)
		{
			if (image == null)
				return null;

			if ((image.Width == width) && (image.Height == height))
				return new Bitmap(image);

			Bitmap result = new Bitmap(width, height);
			// Mono gives a bitmap made in memory no resolution (0), which SetResolution refuses.
			if (image.HorizontalResolution > 0 && image.VerticalResolution > 0)
				result.SetResolution(image.HorizontalResolution, image.VerticalResolution);
			using (Graphics g = Graphics.FromImage(result))
			{
				// SourceCopy writes source pixels, alpha included, without blending them onto the
				// new blank bitmap.
				g.CompositingMode = CompositingMode.SourceCopy;
				g.CompositingQuality = CompositingQuality.HighQuality;
				g.SmoothingMode = SmoothingMode.HighQuality;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;
				g.InterpolationMode = InterpolationMode.HighQualityBilinear;
				using (ImageAttributes attributes = new ImageAttributes())
				{
					// Mirrored tiling stops the filter from sampling outside the source, which
					// would otherwise leave a faint border along the edges.
					attributes.SetWrapMode(WrapMode.TileFlipXY);
					g.DrawImage(image, new Rectangle(0, 0, width, height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
				}
			}
			return result;
		}

		/// <summary>
		/// Fills a same-size bitmap with the colour and then draws the image over it, so
		/// transparent areas show the colour.
		/// </summary>
		public static Bitmap GetImageWithBackgroundColor(Image image, Color color)
		{
			Bitmap result = new Bitmap(image.Width, image.Height);
			using (Graphics g = Graphics.FromImage(result))
			{
				g.Clear(color);
				g.DrawImageUnscaled(image, 0, 0);
			}
			return result;
		}

		/// <summary>
		/// Example: 10 at 120 DPI gives 10 * 120 / 96 = 12.5, truncated to 12.
		/// </summary>
		public static int ScaleToDesktopDpi(int value, float desktopDpi)
		{
			return (int)(value * desktopDpi / 96);
		}

		public static float GetDesktopDpi()
		{
			// A zero window handle gives a Graphics for the whole screen. Its DPI is truncated to
			// a whole number before being returned as a float.
			using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
			{
				return (int)(g.DpiX);
			}
		}

		public static TextRenderingHint GetSystemTextRenderingHint()
		{
			if (SystemInformation.IsFontSmoothingEnabled)
			{
				int fontSmoothingType = SystemInformation.FontSmoothingType;
				// A smoothing type of 2 selects ClearType grid fitting. Any other enabled
				// smoothing gets anti-aliased grid fitting.
				if (fontSmoothingType == 2)
					return TextRenderingHint.ClearTypeGridFit;
				return TextRenderingHint.AntiAliasGridFit;
			}
			return TextRenderingHint.SystemDefault;
		}

		/// <summary>
		/// Clears the bitmap to transparent and then fills and outlines a rounded rectangle in the
		/// same colour. The outline smooths the anti-aliased edge of the fill.
		/// </summary>
		public static void DrawRoundedRectangleForFormBackground(Bitmap bitmap, int radius, Color color)
		{
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.SmoothingMode = SmoothingMode.HighQuality;
				g.CompositingQuality = CompositingQuality.HighQuality;

				g.Clear(Color.Transparent);

				using (GraphicsPath path = new GraphicsPath())
				{
					// Corners are quarter arcs in a 2*radius square, and the straight edges join
					// them. Width-1 and Height-1 keep the outline inside the bitmap. Example: at
					// width 100 and radius 10, the top edge runs from x 10 to 89.
					path.AddArc(0, 0, 2 * radius, 2 * radius, 180f, 90f);
					path.AddLine(radius, 0, bitmap.Width - 1 - radius, 0);
					path.AddArc(bitmap.Width - 1 - 2 * radius, 0, 2 * radius, 2 * radius, 270f, 90f);
					path.AddLine(bitmap.Width - 1, radius, bitmap.Width - 1, bitmap.Height - 1 - radius);
					path.AddArc(bitmap.Width - 1 - 2 * radius, bitmap.Height - 1 - 2 * radius, 2 * radius, 2 * radius, 0f, 90f);
					path.AddLine(bitmap.Width - 1 - radius, bitmap.Height - 1, radius, bitmap.Height - 1);
					path.AddArc(0, bitmap.Height - 1 - 2 * radius, 2 * radius, 2 * radius, 90f, 90f);
					path.CloseFigure();

					using (SolidBrush brush = new SolidBrush(color))
					{
						g.FillPath(brush, path);
					}

					using (Pen pen = new Pen(color))
					{
						g.DrawPath(pen, path);
					}
				}
			}
		}

		public static Bitmap LoadBitmapFromBinHexString(string binHexString)
		{
			// Upper-casing is not needed for decoding, since GetHexVal reads both letter cases.
			return LoadBitmapFromByteArray(SupportStrings.BinHexStringToByteArray(binHexString.ToUpperInvariant()));
		}

		public static Bitmap LoadBitmapFromByteArray(byte[] data)
		{
			using (MemoryStream stream = new MemoryStream(data))
			using (Bitmap loaded = new Bitmap(stream))
			{
				// GDI+ needs the stream for the loaded Bitmap's whole life, so a copy that does
				// not depend on the stream is returned before the stream is disposed.
				return new Bitmap(loaded);
			}
		}

		/// <summary>
		/// Pixels with alpha below 16 are ignored as nearly invisible. Any other pixel with a
		/// channel of 240 or less makes the result false. An empty bitmap counts as white.
		/// </summary>
		public static bool IsBitmapPureWhite(Bitmap bitmap)
		{
			Color pixel;
			for (int x = 0; x < bitmap.Width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					pixel = bitmap.GetPixel(x, y);
					if (pixel.A >= 16)
						if ((pixel.R <= 240) || (pixel.G <= 240) || (pixel.B <= 240))
							return false;
				}
			}
			return true;
		}
	}

	internal static class Files
	{
		/// <summary>
		/// Adds up file sizes recursively. A directory that cannot be read is logged and counts
		/// only what was reachable, so the total can be too low but the method does not throw for
		/// access errors.
		/// </summary>
		public static long GetDirectorySize(DirectoryInfo directory)
		{
			long result = 0;
			try
			{
				foreach (var file in directory.GetFiles())
					result += file.Length;
			}
			catch (UnauthorizedAccessException exc)
			{
				Log.LogExceptionToFile(exc);
			}
			DirectoryInfo[] subdirectories = null;
			try
			{
				subdirectories = directory.GetDirectories();
			}
			catch (UnauthorizedAccessException exc)
			{
				Log.LogExceptionToFile(exc);
			}
			if (subdirectories != null)
				foreach (var subdirectory in subdirectories)
					result += GetDirectorySize(subdirectory);
			return result;
		}

		/// <summary>
		/// Cancellation throws OperationCanceledException. Each subdirectory is sized by the
		/// overload without a token, so a request is noticed only between files and top-level
		/// subdirectories.
		/// </summary>
		public static long GetDirectorySize(DirectoryInfo directory, CancellationToken cancellationToken)
		{
			long result = 0;
			try
			{
				foreach (var file in directory.GetFiles())
				{
					if (cancellationToken.IsCancellationRequested)
					{
						cancellationToken.ThrowIfCancellationRequested();
						return -1;
					}
					result += file.Length;
				}
			}
			catch (UnauthorizedAccessException exc)
			{
				Log.LogExceptionToFile(exc);
			}
			DirectoryInfo[] subdirectories = null;
			try
			{
				subdirectories = directory.GetDirectories();
			}
			catch (UnauthorizedAccessException exc)
			{
				Log.LogExceptionToFile(exc);
			}
			if (subdirectories != null)
				foreach (var subdirectory in subdirectories)
				{
					if (cancellationToken.IsCancellationRequested)
					{
						cancellationToken.ThrowIfCancellationRequested();
						return -1;
					}
					result += GetDirectorySize(subdirectory);
				}
			return result;
		}

		/// <summary>
		/// Deletes the files first, at every depth, then removes the emptied directory tree.
		/// </summary>
		public static void DeleteDirectoryWithFiles(string path)
		{
			foreach (var file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
				File.Delete(file);
			Directory.Delete(path, true);
		}

		public static string AddTrailingPathDelimiter(string path)
		{
			// The builder has a capacity of 260 because the native call writes into its buffer. A
			// backslash is added only when missing, so "C:\Games" becomes "C:\Games\".
			StringBuilder builder = new StringBuilder(path, 260);
			NativeMethods.PathAddBackslash(builder);
			return builder.ToString();
		}

		/// <summary>
		/// Loads the module, finds its "__GDF_XML" resource of type "DATA" and writes it to
		/// Temp\GDF.xml under appDataPath, replacing any existing file. Every failure, thrown or
		/// returned, gives false.
		/// </summary>
		public static bool ExtractXmlFileFromGdfModule(string moduleFileName, string appDataPath)
		{
			IntPtr hModule = IntPtr.Zero;
			try
			{
				hModule = ResourcesWinApi.NativeMethods.LoadLibraryEx(moduleFileName,
				  IntPtr.Zero, 2u);
				if (hModule == IntPtr.Zero)
					return false;

				IntPtr hResource = ResourcesWinApi.NativeMethods.FindResource(hModule, "__GDF_XML", "DATA");
				if (hResource == IntPtr.Zero)
					return false;

				IntPtr hResourceObject = ResourcesWinApi.NativeMethods.LoadResource(hModule, hResource);
				if (hResourceObject == IntPtr.Zero)
					return false;

				IntPtr hResourceData = ResourcesWinApi.NativeMethods.LockResource(hResourceObject);
				if (hResourceData == IntPtr.Zero)
					return false;

				uint resourceSize = ResourcesWinApi.NativeMethods.SizeofResource(hModule, hResource);
				if (resourceSize == 0)
					return false;

				// The locked resource points into the loaded module, so the bytes are copied
				// before FreeLibrary runs in finally.
				byte[] embeddedData = new byte[resourceSize];
				Marshal.Copy(hResourceData, embeddedData, 0, (int)resourceSize);

				Log.LogEventToFile(string.Format("Extracted GDF resource from file [{0}]", moduleFileName));

				string path = Path.Combine(appDataPath, "Temp");
				Directory.CreateDirectory(path);
				File.WriteAllBytes(Path.Combine(path, "GDF.xml"), embeddedData);

				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				if (hModule != IntPtr.Zero)
					ResourcesWinApi.NativeMethods.FreeLibrary(hModule);
			}
		}

		public static bool ExtractPathFromShellLink(string shellLinkFileName, out string target)
		{
			target = null;
			// Backslashes and quotes are escaped, because the name is put inside a quoted WQL
			// string literal.
			shellLinkFileName = shellLinkFileName.Replace("\\", "\\\\").Replace("\"", "\\\"");

			// For Windows Management Interface (WMI)
			// http://msdn.microsoft.com/en-us/library/aa384795(v=VS.85).aspx

			var scope = new ManagementScope(@"\\.\ROOT\cimv2");
			var query = new ObjectQuery(
				"SELECT * FROM Win32_ShortcutFile WHERE Name=\"" +
				shellLinkFileName + "\"");
			var searcher = new ManagementObjectSearcher(scope, query);
			// Only the first match is used; its Target becomes the result.
			foreach (ManagementObject managementObject in searcher.Get())
			{
				target = (string)managementObject["Target"];
				return true;
			}
			return false;
		}

		/// <summary>
		/// Removes every character found in either the invalid path set or the invalid file-name
		/// set; isValid is true when the character was found. On Windows, separators are also
		/// dropped, so "a\b?c" becomes "abc". Null or empty input is returned unchanged.
		/// </summary>
		public static string GetValidDirectoryName(string directoryName)
		{
			if (string.IsNullOrEmpty(directoryName))
				return directoryName;

			char[] invalidPathChars = Path.GetInvalidPathChars();
			char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

			StringBuilder validDirectoryName = new StringBuilder();
			for (int i = 0; i < directoryName.Length; i++)
			{
				char chr = directoryName[i];
				bool isValid = false;

				for (int j = 0; j < invalidPathChars.Length; j++)
				{
					if (invalidPathChars[j] == chr)
					{
						isValid = true;
						break;
					}
				}

				if (!isValid)
				{
					for (int j = 0; j < invalidFileNameChars.Length; j++)
					{
						if (invalidFileNameChars[j] == chr)
						{
							isValid = true;
							break;
						}
					}
					if (!isValid)
						validDirectoryName.Append(chr);
				}
			}
			return validDirectoryName.ToString();
		}

		/// <summary>
		/// An offset of 0 gives the direct parent, and each extra step goes up one more level.
		/// Example: "C:\a\b\c.exe" with 1 gives "C:\a". Going past the root gives null.
		/// </summary>
		public static string GetParentPathWithOffset(string path, int offset)
		{
			string parentPath = Path.GetDirectoryName(path);
			for (int i = 0; i < offset; i++)
				parentPath = Path.GetDirectoryName(parentPath);
			return parentPath;
		}

		public static void RemoveReadOnlyAttributeFromFile(string fileName)
		{
			FileInfo file = new FileInfo(fileName);
			file.IsReadOnly = false;
		}

		public static void RemoveReadOnlyAttributeFromDirectory(string directoryName)
		{
			DirectoryInfo directory = new DirectoryInfo(directoryName);
			// Only the ReadOnly flag is cleared; the other attributes are kept.
			if (directory.Attributes.HasFlag(FileAttributes.ReadOnly))
				directory.Attributes = directory.Attributes & (~FileAttributes.ReadOnly);
		}
	}
}
