/*
 * Paints a 32-bit ARGB bitmap onto a layered window so each pixel's alpha sets its transparency. A
 * form must add the layered extended style through GetCreateParams when its handle is created, or
 * SetBitmap cannot draw into it. SetBitmap selects the bitmap into a memory DC compatible with the
 * screen and hands it to UpdateLayeredWindow at the form's current position.
 */
using Support.WindowsWinApi;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using static Support.WindowsWinApi.NativeMethods;

namespace GameplayTimeTracker
{
    /// <summary>
    /// See http://stackoverflow.com/questions/805231/how-to-create-a-semi-transparent-windows-forms-background-without-affecting-cont
    /// </summary>
    internal static class PerPixelAlphaForm
    {
        public static void SetBitmap(Form form, Bitmap bitmap)
        {
            SetBitmap(form, bitmap, byte.MaxValue);
        }

        /// <summary>
        /// Opacity scales the whole image on top of per-pixel alpha: 255 leaves it unchanged, 128
        /// halves every pixel's alpha.
        /// </summary>
        public static void SetBitmap(Form form, Bitmap bitmap, byte opacity)
        {
            // Only ARGB bitmaps carry the alpha channel this needs, so other formats are rejected
            // before any GDI handle is taken.
            if (bitmap.PixelFormat != PixelFormat.Format32bppArgb)
                throw new ApplicationException("The bitmap must be 32ppp with alpha-channel.");

            var screenDc = IntPtr.Zero;
            var memDc = IntPtr.Zero;
            var hBitmap = IntPtr.Zero;
            var hOldBitmap = IntPtr.Zero;

            try
            {
                screenDc = GetDC(IntPtr.Zero);
                memDc = CreateCompatibleDC(screenDc);

                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                hOldBitmap = SelectObject(memDc, hBitmap);

                // UpdateLayeredWindow should be called with form size
                var size = new SIZE(bitmap.Width, bitmap.Height);
                var pointSource = new POINT(0, 0);
                var newLocation = new POINT(form.Left, form.Top);

                var blend = new BLENDFUNCTION();
                // Source-over blending with AlphaFormat 1 (AC_SRC_ALPHA) tells the call to use the
                // bitmap's alpha channel; the final flag 2 passed to UpdateLayeredWindow is
                // ULW_ALPHA.
                blend.BlendOp = 0;
                blend.BlendFlags = 0;
                blend.SourceConstantAlpha = opacity;
                blend.AlphaFormat = 1;

                UpdateLayeredWindow(form.Handle, screenDc, ref newLocation, ref size, memDc, ref pointSource, 0, ref blend, 2);
            }
            finally
            {
                ReleaseDC(IntPtr.Zero, screenDc);
                // The old bitmap is selected back before the new one is deleted, because a bitmap
                // still selected into a DC cannot be freed.
                if (hBitmap != IntPtr.Zero)
                {
                    SelectObject(memDc, hOldBitmap);
                    DeleteObject(hBitmap);
                }
                DeleteDC(memDc);
            }
        }

        /// <summary>
        /// Mutates and returns the given parameters; meant to be called from the form's
        /// CreateParams override.
        /// </summary>
        public static CreateParams GetCreateParams(CreateParams baseCreateParams)
        {
            baseCreateParams.ExStyle |= (int)ExStyleFlags.WS_EX_LAYERED;
            return baseCreateParams;
        }
    }
}
