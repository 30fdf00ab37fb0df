/*
 * Paints a form as a layered window from a 32-bit ARGB bitmap, so each pixel's alpha decides how
 * see-through that part of the form is. GetCreateParams adds the layered extended style to a
 * form's create parameters, and SetBitmap then pushes the bitmap to the screen through
 * UpdateLayeredWindow, with an optional overall opacity from 0 to 255. The form needs the layered
 * style for the update to take effect, so GetCreateParams is meant to feed the form's CreateParams
 * before SetBitmap is called.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Support.WindowsWinApi;

namespace GamePlayTimeTracker
{
	#region class PerPixelAlphaForm

	public static class PerPixelAlphaForm
	{
		#region Public Methods

		public static void SetBitmap(Form form, Bitmap bitmap)
		{
			// Opacity 255 leaves each pixel's own alpha unscaled.
			SetBitmap(form, bitmap, 255);
		}

		public static void SetBitmap(Form form, Bitmap bitmap, byte opacity)
		{
			// Other pixel formats throw here, before any GDI handle has been created, so nothing
			// needs releasing.
			if (!(bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb))
				throw new ApplicationException("The bitmap must be 32ppp with alpha-channel.");

			// The idea of this is very simple,
			// 1. Create a compatible DC with screen;
			// 2. Select the bitmap with 32bpp with alpha-channel in to the compatible DC;
			// 3. Call the UpdateLayeredWindow.
			IntPtr screenDc = NativeMethods.GetDC(IntPtr.Zero);
			IntPtr memDc = NativeMethods.CreateCompatibleDC(screenDc);
			// Both handles start at zero so the finally block can tell whether the GDI bitmap was
			// ever created and selected.
			IntPtr hBitmap = IntPtr.Zero;
			IntPtr hOldBitmap = IntPtr.Zero;
			try
			{
				hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));  // grab a GDI handle from this GDI+ bitmap
				// The previous bitmap is kept so it can be selected back before deletion, because
				// a GDI bitmap still selected into a DC cannot be deleted.
				hOldBitmap = NativeMethods.SelectObject(memDc, hBitmap);

				NativeMethods.Size winFormSize = new NativeMethods.Size(bitmap.Width, bitmap.Height);
				NativeMethods.Point srcLocation = new NativeMethods.Point(0, 0);
				NativeMethods.Point winFormLocation = new NativeMethods.Point(form.Left, form.Top);

				NativeMethods.BLENDFUNCTION blend = new NativeMethods.BLENDFUNCTION();
				blend.BlendOp = 0;
				blend.BlendFlags = 0;
				// SourceConstantAlpha scales every pixel's alpha. For example, opacity 128 turns a
				// pixel with alpha 255 into about 128.
				blend.SourceConstantAlpha = opacity;
				// AlphaFormat 1 (AC_SRC_ALPHA) tells Windows to use the bitmap's per-pixel alpha,
				// and BlendOp 0 is source-over blending.
				blend.AlphaFormat = 1;

				// The window is drawn at the form's current top-left corner and sized to the
				// bitmap, and the last argument 2 (ULW_ALPHA) selects the blend function.
				NativeMethods.UpdateLayeredWindow(form.Handle, screenDc, ref winFormLocation, ref winFormSize, memDc, ref srcLocation, 0, ref blend, 2);
			}
			finally
			{
				NativeMethods.ReleaseDC(IntPtr.Zero, screenDc);
				if (hBitmap != IntPtr.Zero)
				{
					NativeMethods.SelectObject(memDc, hOldBitmap);
					NativeMethods.DeleteObject(hBitmap);
				}
				NativeMethods.DeleteDC(memDc);
			}
		}

		public static CreateParams GetCreateParams(CreateParams BaseCreateParams)
		{
			CreateParams myCreateParams = BaseCreateParams;
			// CreateParams is a class, so the object passed in is changed and returned as the same
			// instance.
			myCreateParams.ExStyle |= 0x80000; // WS_EX_LAYERED
			return myCreateParams;
		}

		#endregion
	}

	#endregion
}
