/*
 * Shows a small borderless, topmost window that displays a product name and the current session
 * time without taking focus. The constructor draws two rounded-rectangle backgrounds sized to the
 * form: blue for active, grey for inactive. ShowIndicator places the window in a screen corner and
 * shows the name alone. UpdateIndicator redraws the name with the elapsed time. Both paths go
 * through ShowText, which composes a fresh bitmap and hands it to PerPixelAlphaForm.SetBitmap.
 * Either method exits early when the overlay is disabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Support;
using Support.WindowsWinApi;

namespace GameplayTimeTracker
{
	/// <summary>
	/// Indicator overlay
	/// </summary>
	internal class OverlayForm : Form
	{
		#region Private fields

		private readonly Bitmap activeBackgroundBitmap;
		private readonly Bitmap inactiveBackgroundBitmap;

		private IContainer components;

		private int borderRadius = 8;

		#endregion
		#region Constructor and destructor

		/// <summary>
		/// ctor
		/// </summary>
		public OverlayForm()
		{
			InitializeComponent();
			// The corner radius is scaled with half the desktop DPI value, while the corner offset
			// in ShowIndicator uses the full value.
			this.borderRadius = Drawing.ScaleToDesktopDpi(this.borderRadius, ApplicationCore.Instance.DesktopDpi / 2.0f);
			// Runs after InitializeComponent so Width and Height already hold the form size. The
			// bitmaps are made once and do not follow later resizes.
			this.activeBackgroundBitmap = new Bitmap(this.Width, this.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Drawing.DrawRoundedRectangleForFormBackground(this.activeBackgroundBitmap, this.borderRadius, Color.FromArgb(32, 160, 224));
			this.inactiveBackgroundBitmap = new Bitmap(this.Width, this.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Drawing.DrawRoundedRectangleForFormBackground(this.inactiveBackgroundBitmap, this.borderRadius, Color.FromArgb(160, 160, 160));
		}

		protected override CreateParams CreateParams
		{
			get
			{
				// The window style comes from the same PerPixelAlphaForm helper that ShowText uses
				// to push each frame.
				return PerPixelAlphaForm.GetCreateParams(base.CreateParams);
			}
		}

		protected override bool ShowWithoutActivation
		{
			get
			{
				// Showing the overlay must not steal focus from the tracked application.
				return true;
			}
		}
		#endregion
		#region Public methods

		/// <summary>
		/// Show indicator overlay
		/// </summary>
		/// <param name="application"></param>
		public void ShowIndicator(Application application)
		{
			var windowLocation = ApplicationCore.Instance.Entities.ConfigurationSettings.OverlayWindowLocation;
			if (windowLocation == WindowLocation.Disabled)
			{
				return;
			}

			// The global Disabled check runs first, so a per-application override can move or hide
			// the overlay but cannot turn it on.
			if (application.Settings.OverrideOverlayWindowLocation)
			{
				if (application.Settings.OverlayWindowLocation == WindowLocation.Disabled)
				{
					return;
				}

				windowLocation = application.Settings.OverlayWindowLocation;
			}

			var offset = Drawing.ScaleToDesktopDpi(10, ApplicationCore.Instance.DesktopDpi);

			var formLeft = 0;
			var formTop = 0;
			// Any location value not listed below leaves the window at (0, 0). For
			// UpperRightCorner with a working area Right of 1920, Width 200 and offset 10,
			// formLeft is 1920 - 200 - 10 = 1710.
			switch (windowLocation)
			{
				case WindowLocation.UpperLeftCorner:
					formLeft = Screen.PrimaryScreen.WorkingArea.Left + offset;
					formTop = Screen.PrimaryScreen.WorkingArea.Top + offset;
					break;
				case WindowLocation.UpperRightCorner:
					formLeft = Screen.PrimaryScreen.WorkingArea.Right - this.Width - offset;
					formTop = Screen.PrimaryScreen.WorkingArea.Top + offset;
					break;
				case WindowLocation.BottomLeftCorner:
					formLeft = Screen.PrimaryScreen.WorkingArea.Left + offset;
					formTop = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - offset;
					break;
				case WindowLocation.BottomRightCorner:
					formLeft = Screen.PrimaryScreen.WorkingArea.Right - this.Width - offset;
					formTop = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - offset;
					break;
			}

			// SWP_NOSIZE makes the zero width and height ignored. Reading Handle creates the
			// window if it does not exist yet.
			NativeMethods.SetWindowPos(
				this.Handle,
				NativeMethods.HWND_TOPMOST,
				formLeft,
				formTop,
				0,
				0,
				NativeMethods.SetWindowPosFlags.SWP_NOACTIVATE | NativeMethods.SetWindowPosFlags.SWP_NOSIZE);

			// The first frame has no duration text and always uses the active background.
			ShowText(application.Properties.ProductName, String.Empty, true);
			this.Show();
		}

		/// <summary>
		/// Update indicator overlay
		/// </summary>
		/// <param name="application"></param>
		/// <param name="active"></param>
		public void UpdateIndicator(Application application, bool active)
		{
			// The same disabled checks as ShowIndicator, but no repositioning: the window stays
			// where ShowIndicator last placed it.
			if (ApplicationCore.Instance.Entities.ConfigurationSettings.OverlayWindowLocation == WindowLocation.Disabled)
			{
				return;
			}

			if (application.Settings.OverrideOverlayWindowLocation &&
				application.Settings.OverlayWindowLocation == WindowLocation.Disabled)
			{
				return;
			}

			// Under one second of runtime the previous frame stays on screen unchanged.
			if (application.CurrentSessionRuntime.TotalSeconds < 1.0)
			{
				// show time only after 1 second
				return;
			}

			ShowText(application.Properties.ProductName,
			         new CustomTimeSpan(application.CurrentSessionRuntime).ToString(),
			         active);

			this.Show();
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Releases the unmanaged resources used by the form and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release 
		/// only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// Bitmaps and components are managed objects, so they are released only on an explicit
			// Dispose.
			if (disposing)
			{
				if (this.activeBackgroundBitmap != null)
				{
					this.activeBackgroundBitmap.Dispose();
				}

				if (this.inactiveBackgroundBitmap != null)
				{
					this.inactiveBackgroundBitmap.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Private methods

		private void ShowText(string productName, string durationText, bool active)
		{
			// The copy of the active bitmap serves as a canvas with the right size and pixel
			// format. The chosen background is then drawn over it.
			using (var bitmap = new Bitmap(this.activeBackgroundBitmap))
			using (var graphics = Graphics.FromImage(bitmap))
			{
				if (active)
				{
					graphics.DrawImageUnscaled(this.activeBackgroundBitmap, 0, 0);
				}
				else
				{
					graphics.DrawImageUnscaled(this.inactiveBackgroundBitmap, 0, 0);
				}

				graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
				graphics.SmoothingMode = SmoothingMode.HighQuality;
				graphics.CompositingQuality = CompositingQuality.HighQuality;

				using (var boldFont = new Font(this.Font, FontStyle.Bold))
				using (var f = new StringFormat())
				{
					f.Alignment = StringAlignment.Near;
					f.LineAlignment = StringAlignment.Center;
					f.Trimming = StringTrimming.EllipsisCharacter;
					// The name fills the upper half and the time fills the lower half, both inset
					// by the radius. With a 200x50 bitmap and radius 8, the rectangles are (8, 8,
					// 184, 17) and (8, 25, 184, 17).
					graphics.DrawString(productName,
					                    boldFont,
					                    Brushes.White,
					                    new Rectangle(
						                    this.borderRadius,
						                    this.borderRadius,
						                    bitmap.Width - 2 * this.borderRadius,
						                    bitmap.Height / 2 - this.borderRadius),
					                    f);
					graphics.DrawString(durationText,
					                    this.Font,
					                    Brushes.White,
					                    new Rectangle(
						                    this.borderRadius,
						                    bitmap.Height / 2,
						                    bitmap.Width - 2 * this.borderRadius,
						                    bitmap.Height / 2 - this.borderRadius),
					                    f);
				}
				// SetBitmap is called inside the using block, before the composed bitmap is
				// disposed.
				PerPixelAlphaForm.SetBitmap(this, bitmap, 0xD8);
			}
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new Size(200, 50);
			this.ControlBox = false;
			this.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OverlayForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.Manual;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
