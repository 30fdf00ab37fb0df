using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GamePlayTimeTracker.Properties;

namespace GamePlayTimeTracker
{
	public class SplashForm : Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        public SplashForm()
		{
			InitializeComponent();

			// Align splash window with app bitmap pure alpha map
            Bitmap BitmapInApp = Resources.Splash;
			// The window is sized to the bitmap and centred on the primary screen, so the alpha
			// map lines up pixel for pixel. For example, a 1920-wide screen and a 600-wide bitmap
			// give x = (1920 - 600) / 2 = 660.
			this.SetBounds((Screen.PrimaryScreen.Bounds.Width - BitmapInApp.Width)/2,
				(Screen.PrimaryScreen.Bounds.Height - BitmapInApp.Height)/2,
				BitmapInApp.Width, BitmapInApp.Height);

			// Must follow SetBounds so the window size already equals the bitmap size.
			PerPixelAlphaForm.SetBitmap(this, BitmapInApp);
		}

        // magic code to make a transparent TransparentColorKey'd form
        // work (see http://support.microsoft.com/?kbid=97535)
        protected override CreateParams CreateParams
        {
            // Creation parameters come from PerPixelAlphaForm, the same helper that applies the
            // bitmap, so the two stay consistent.
            get {return PerPixelAlphaForm.GetCreateParams(base.CreateParams);}
        }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SplashForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.ControlBox = false;
            this.Enabled = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SplashForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
