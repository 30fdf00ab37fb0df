using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Holds one image as a lazily created Bitmap, as PNG-encoded or supplied bytes, or both;
    /// whichever form exists first is used to produce the other on demand.
    /// </summary>
    public class CustomImage : IDisposable
    {
        private readonly int imageSize;
        /// <summary>
        /// Called with imageSize only when neither a bitmap nor stored bytes exist; for example,
        /// CustomImage(32, f) calls f(32) on the first Bitmap access.
        /// </summary>
        private readonly Func<int, Bitmap> getImageFunc;
        private bool disposed;
        private Bitmap bitmap;
        /// <summary>
        /// Holds either the bytes set through SetByteArray or the PNG encoding cached by the
        /// getters below, and is preferred over re-encoding the bitmap.
        /// </summary>
        private byte[] imageData;

        public CustomImage(int imageSize, Func<int, Bitmap> getImageFunc)
        {
            this.imageSize = imageSize;
            this.getImageFunc = getImageFunc;
        }

        public Bitmap Bitmap
        {
            get
            {
                // Load the bitmap from the stored image data if present,
                // otherwise ask the supplied function to create it.
                if (this.bitmap == null)
                {
                    if (this.imageData != null)
                    {
                        this.bitmap = Support.Drawing.LoadBitmapFromByteArray(this.imageData);
                    }
                    else
                    {
                        this.bitmap = this.getImageFunc(this.imageSize);
                    }
                }
                return this.bitmap;
            }
            set
            {
                // Clear disposes the previous bitmap and drops any cached bytes, so stale bytes
                // cannot describe a different image than the new bitmap.
                Clear();
                this.bitmap = value;
            }
        }

        public bool HasValue
        {
            // Reading Bitmap here may call getImageFunc or build a bitmap from the bytes, so this
            // check can create and cache an image.
            get { return this.imageData != null || this.Bitmap != null; }
        }

        public string GetBase64String()
        {
            if (this.imageData != null)
            {
                return Convert.ToBase64String(this.imageData);
            }
            if (this.Bitmap != null)
            {
                using (var ms = new MemoryStream())
                {
                    // Storing the PNG encoding in imageData lets later calls to this method,
                    // GetByteArray or GetDataSize return the cached bytes without encoding again.
                    this.Bitmap.Save(ms, ImageFormat.Png);
                    // Save leaves the stream position at the end, so it is rewound before reading
                    // the bytes back.
                    ms.Seek(0, SeekOrigin.Begin);
                    var count = (int)ms.Length;

                    imageData = new byte[count];
                    ms.Read(imageData, 0, count);
                }

                return Convert.ToBase64String(this.imageData);
            }
            return null;
        }

        public byte[] GetByteArray()
        {
            if (this.imageData != null)
            {
                // The stored array itself is returned, so changes the caller makes to it alter
                // what this object holds.
                return this.imageData;
            }
            if (this.Bitmap != null)
            {
                using (var ms = new MemoryStream())
                {
                    this.Bitmap.Save(ms, ImageFormat.Png);
                    ms.Seek(0, SeekOrigin.Begin);
                    var count = (int)ms.Length;

                    imageData = new byte[count];
                    ms.Read(imageData, 0, count);
                }

                return this.imageData;
            }
            return null;
        }

        /// <summary>
        /// Reports the size of the PNG encoding, so for a bitmap-only image the encoding is
        /// computed and cached here as well.
        /// </summary>
        public int GetDataSize()
        {
            if (this.imageData != null)
            {
                return this.imageData.Length;
            }
            if (this.Bitmap != null)
            {
                using (var ms = new MemoryStream())
                {
                    this.Bitmap.Save(ms, ImageFormat.Png);
                    ms.Seek(0, SeekOrigin.Begin);
                    var count = (int)ms.Length;

                    imageData = new byte[count];
                    ms.Read(imageData, 0, count);
                }

                return this.imageData.Length;
            }
            return 0;
        }

        public void SetByteArray(byte[] value)
        {
            // Clear disposes any bitmap, so the next Bitmap access builds one from these bytes; a
            // null value leaves the image to getImageFunc again.
            Clear();
            this.imageData = value;
        }

        public void Clear()
        {
            // Only the bitmap is disposed; the byte array is simply dropped.
            if(this.bitmap != null)
            {
                this.bitmap.Dispose();
                this.bitmap = null;
            }
            this.imageData = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated Dispose calls do nothing.
            if (disposed) return;

            if (disposing)
            {
                // Release managed resources
                if (this.bitmap != null)
                {
                    this.bitmap.Dispose();
                    this.bitmap = null;
                }
                this.imageData = null;
            }

            disposed = true;
        }

    }
}
