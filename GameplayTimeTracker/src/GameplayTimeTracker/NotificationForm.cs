using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Support;
using Support.WindowsWinApi;

namespace GameplayTimeTracker
{
    internal class NotificationForm : Form
    {
        private int borderRadius = 8;

        private readonly Bitmap informationBackgroundBitmap = null;
        private readonly Bitmap warningBackgroundBitmap = null;
        private readonly Bitmap errorBackgroundBitmap = null;
        private readonly System.Collections.Generic.Queue<NotificationMessage> messagesQueue = null;

        private System.ComponentModel.IContainer components;
        private Timer closeTimer;

        public NotificationForm()
        {
            InitializeComponent();

            borderRadius = Drawing.ScaleToDesktopDpi(borderRadius, ApplicationCore.Instance.DesktopDpi / 2.0f);

            informationBackgroundBitmap = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            Drawing.DrawRoundedRectangleForFormBackground(informationBackgroundBitmap, borderRadius, Color.FromArgb(24, 120, 168));

            warningBackgroundBitmap = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            Drawing.DrawRoundedRectangleForFormBackground(warningBackgroundBitmap, borderRadius, Color.FromArgb(180, 120, 48));

            errorBackgroundBitmap = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            Drawing.DrawRoundedRectangleForFormBackground(errorBackgroundBitmap, borderRadius, Color.FromArgb(180, 84, 72));

            messagesQueue = new System.Collections.Generic.Queue<NotificationMessage>();
        }

        protected override CreateParams CreateParams => PerPixelAlphaForm.GetCreateParams(base.CreateParams);

        protected override bool ShowWithoutActivation => true;

        public void ShowNotificationWindow(string caption, string text, int interval, NotificationMessageType notificationType)
        {
            if ((this == null) || IsDisposed || Disposing)
            {
                return;
            }

            messagesQueue.Enqueue(new NotificationMessage(caption, text, interval, notificationType));

            if (interval > 0)
            {
                StartCloseTimer();
            }
            else
            {
                StartCloseTimer();
                CloseTimer_Tick(closeTimer, EventArgs.Empty);
            }
        }

        public void HideNotificationWindow()
        {
            if ((this == null) || IsDisposed || Disposing)
            {
                return;
            }

            Tag = 0;
            Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                informationBackgroundBitmap?.Dispose();
                warningBackgroundBitmap?.Dispose();
                errorBackgroundBitmap?.Dispose();

                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void StartCloseTimer()
        {
            closeTimer.Start();
        }

        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            if ((this == null) || IsDisposed || Disposing)
            {
                return;
            }

            if (!Visible)
            {
                if (messagesQueue.Count == 0)
                {
                    closeTimer.Stop();
                    return;
                }

                var message = messagesQueue.Dequeue();

                var halfMargin = Drawing.ScaleToDesktopDpi(10, ApplicationCore.Instance.DesktopDpi);

                NativeMethods.SetWindowPos(Handle, (IntPtr)(-1),
                    Screen.PrimaryScreen.WorkingArea.Right - Width - halfMargin,
                    Screen.PrimaryScreen.WorkingArea.Bottom - Height - halfMargin,
                    0, 0, NativeMethods.SetWindowPosFlags.SWP_DEFERERASE |
                          NativeMethods.SetWindowPosFlags.SWP_NOACTIVATE |
                          NativeMethods.SetWindowPosFlags.SWP_NOSIZE);

                ShowText(message.Caption, message.Text, message.MessageType);

                Tag = message.Interval;

                Refresh();
                base.Show();
            }

            if ((int)Tag > 0)
            {
                Tag = (int)Tag - 1;

                if ((int)Tag == 0)
                {
                    Hide();

                    if (messagesQueue.Count == 0)
                    {
                        closeTimer.Stop();
                    }
                }
            }
        }

        private void ShowText(string caption, string text, NotificationMessageType notificationType)
        {
            Bitmap backgroundBitmap;

            switch (notificationType)
            {
                case NotificationMessageType.Warning: backgroundBitmap = warningBackgroundBitmap; break;
                case NotificationMessageType.Error: backgroundBitmap = errorBackgroundBitmap; break;
                default: backgroundBitmap = informationBackgroundBitmap; break;
            }

            using (var frontBitmap = new Bitmap(backgroundBitmap))
            {
                using (var graphics = Graphics.FromImage(frontBitmap))
                {
                    graphics.DrawImageUnscaled(backgroundBitmap, 0, 0);

                    graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    graphics.SmoothingMode = SmoothingMode.HighQuality;
                    graphics.CompositingQuality = CompositingQuality.HighQuality;

                    using (var stringFormat = new StringFormat())
                    {
                        stringFormat.Alignment = StringAlignment.Near;
                        stringFormat.LineAlignment = StringAlignment.Near;
                        stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                        stringFormat.FormatFlags = StringFormatFlags.LineLimit;

                        if (string.IsNullOrEmpty(caption))
                        {
                            graphics.DrawString(text, Font, Brushes.White,
                                new Rectangle(borderRadius, borderRadius,
                                    frontBitmap.Width - 2 * borderRadius,
                                    frontBitmap.Height - 2 * borderRadius), stringFormat);
                        }
                        else
                        {
                            using (var boldFont = new Font(Font, FontStyle.Bold))
                            {
                                var captionSizeF = graphics.MeasureString(caption, boldFont,
                                    frontBitmap.Width - 2 * borderRadius);
                                var captionHeight = (int)(captionSizeF.Height + 0.5f);

                                graphics.DrawString(caption, boldFont, Brushes.White,
                                    new Rectangle(borderRadius, borderRadius,
                                        frontBitmap.Width - 2 * borderRadius,
                                        captionHeight), stringFormat);

                                graphics.DrawString(text, Font, Brushes.White,
                                    new Rectangle(borderRadius, borderRadius + captionHeight,
                                        frontBitmap.Width - 2 * borderRadius,
                                        frontBitmap.Height - captionHeight - 2 * borderRadius), stringFormat);
                            }
                        }
                    }

                    PerPixelAlphaForm.SetBitmap(this, frontBitmap, 216);
                }
            }
        }

        private void NotificationForm_Click(object sender, EventArgs e)
        {
            Tag = 0;
            Hide();

            if (messagesQueue.Count == 0)
            {
                closeTimer.Stop();
            }
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        [System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            closeTimer = new Timer(components);
            SuspendLayout();

            closeTimer.Interval = 1000;
            closeTimer.Tick += new EventHandler(CloseTimer_Tick);

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;

            ClientSize = new Size(240, 240);
            ControlBox = false;
            Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "NotificationForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.Manual;

            Click += new EventHandler(NotificationForm_Click);

            ResumeLayout(false);
        }

        #endregion
    }
}
