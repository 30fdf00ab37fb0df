/*
 * Turns an executable, icon or image file into a Bitmap close to a requested pixel size.
 * ExtractIconFromFile picks a path by file extension. For modules, the file is loaded as a data
 * file and its icon groups are enumerated by EnumGroupIconResNameProc, which picks an entry,
 * decodes it through LoadIconFromResource and GetImageFromBuffer, and passes the result back
 * through the static largestImage field. For .ico files, the directory is parsed by hand, and
 * plain images are opened directly. GetVistaIcon and ExtractThumbnailFromGdfModule are separate
 * entry points, and each public method logs caught failures other than OutOfMemoryException and
 * returns null.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;

using Support;

using ResourcesWinApi = Support.ResourcesWinApi.NativeMethods;
using ImagesWinApi = Support.ImagesWinApi.NativeMethods;

using static Support.Log;

namespace GameplayTimeTracker
{
    static class Icons
    {
        /// <summary>
        /// Win32 LOAD_LIBRARY_AS_DATAFILE: maps the module only so its resources can be read,
        /// without running its entry point or resolving its imports.
        /// </summary>
        private const uint LoadLibraryAsDatafile = 0x00000002;

        /// <summary>
        /// Result slot shared by ExtractIconFromModuleFile and the enumeration callback, which can
        /// return only a bool; the caller clears it before enumerating and reads it afterwards.
        /// </summary>
        private static Bitmap largestImage = null;

        /// <summary>
        /// One parsed 16-byte directory entry of an .ico file; Index is its position in the
        /// directory, used later to find that entry's image length and offset again.
        /// </summary>
        private class IconInfo
        {
            public int Index { get; set; }

            public int Width { get; set; }

            public int Height { get; set; }

            public int BitDepth { get; set; }

        }

        /// <summary>
        /// Returns null for a missing file, an unlisted extension or any caught failure. Matching
        /// ignores case because the extension is lowercased first, so "GAME.EXE" takes the module
        /// path.
        /// </summary>
        public static Bitmap ExtractIconFromFile(string fileName, int iconSize)
        {
            Bitmap iconBitmap = null;

            try
            {
                if (!File.Exists(fileName))
                {
                    return null;
                }

                string extension = Path.GetExtension(fileName).ToLower();

                switch (extension)
                {
                    case ".exe":
                    case ".dll":
                    case ".scr":
                        iconBitmap = ExtractIconFromModuleFile(fileName, iconSize);
                        break;

                    case ".ico":
                        iconBitmap = ExtractIconFromIcoFile(fileName, iconSize);
                        break;

                    case ".png":
                    case ".bmp":
                    case ".jpg":
                        // Loaded at its own size; iconSize is not applied on this path.
                        iconBitmap = new Bitmap(fileName);
                        break;

                    default:
                       return null;
                }
            }
            catch (Exception e)
            when (e.GetType() != typeof(OutOfMemoryException))
            {
                // The filter lets OutOfMemoryException through, which GDI+ also raises for
                // unreadable image data, so that case reaches the caller instead of becoming null.
                LogExceptionToFile(e);
                return null;
            }

            return iconBitmap;
        }

        /// <summary>
        /// Keeps only the entries with the highest bit depth and, taking them in order of width,
        /// chooses the first at least iconSize wide, or the widest if none is. Example: depth-32
        /// widths 16, 32, 48 and 256 with iconSize 40 give 48; with iconSize 300 they give 256.
        /// </summary>
        public static Bitmap ExtractIconFromIcoFile(string fileName, int iconSize)
        {
            Bitmap iconBitmap = null;
            try
            {
                byte[] iconHeader = System.IO.File.ReadAllBytes(fileName);
                // ICO header: two reserved bytes, a two-byte type, then the entry count at offset
                // 4.
                int iconCount = BitConverter.ToInt16(iconHeader, 4);

                if(iconCount == 0)
                {
                    return null;
                }

                var iconInfoList = new IconInfo[iconCount];

                for (int i = 0, offsetPos; i < iconCount; i++)
                {
                    // Entries follow the 6-byte header at 16 bytes each: byte 0 is the width, byte
                    // 1 the height, bytes 6-7 the bit count, bytes 8-11 the image length and bytes
                    // 12-15 its offset in the file.
                    offsetPos = 6 + (i * 16);

                    var iconInfo = new IconInfo();
                    iconInfo.Index = i;
                    iconInfo.Width = iconHeader[offsetPos];
                    iconInfo.Height = iconHeader[offsetPos + 1];
                    iconInfo.BitDepth = BitConverter.ToInt16(iconHeader, offsetPos + 6);
                    // A stored width or height of 0 means 256, which one byte cannot hold.
                    if (iconInfo.Width == 0) iconInfo.Width = 256;
                    if (iconInfo.Height == 0) iconInfo.Height = 256;

                    iconInfoList[i] = iconInfo;

                }

                int bestBitDepth = iconInfoList.Max(a => a.BitDepth);

                var iconsQuery = from a in iconInfoList
                                 where a.BitDepth == bestBitDepth
                                 orderby a.Width
                                 select a;

                IconInfo bestIconInfo = null;

                foreach (var iconInfo in iconsQuery)
                {
                    // Assigning before the test means that when no entry reaches iconSize, the
                    // loop ends holding the widest one.
                    bestIconInfo = iconInfo;
                    if (iconInfo.Width >= iconSize)
                    {
                        break;
                    }
                }

                int offsetPos2 = 6 + (bestIconInfo.Index * 16);

                int imageLength = BitConverter.ToInt32(iconHeader, offsetPos2 + 8);
                int imageOffset = BitConverter.ToInt32(iconHeader, offsetPos2 + 12);

                using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // Copies only the chosen entry's image bytes into a fresh stream, which is
                    // rewound so the decoder reads it from the start.
                    bw.Write(iconHeader, imageOffset, imageLength);

                    ms.Seek(0, SeekOrigin.Begin);

                    if (bestIconInfo.Width == 256)
                    {
                        // 256-wide entries are decoded straight from their raw bytes. Copying into
                        // a new Bitmap detaches the result from the stream, which GDI+ would
                        // otherwise need kept open for the Bitmap's lifetime.
                        using (var decoded = new Bitmap(ms))
                        {
                            iconBitmap = new Bitmap(decoded);
                        }
                    }
                    else
                    {
                        // Smaller entries go through Icon, which reopens the file and selects by
                        // the requested width and height; the copied bytes are not used on this
                        // branch.
                        using (var icon = new Icon(fileName, bestIconInfo.Width, bestIconInfo.Height))
                        {
                            iconBitmap = icon.ToBitmap();
                        }
                    }
                }
            }
            catch (Exception e)
            when (e.GetType() != typeof(OutOfMemoryException))
            {
                LogExceptionToFile(e);
                return null;
            }

            return iconBitmap;
        }

        /// <summary>
        /// Returns null for a null name, a module that cannot be loaded, or one whose enumeration
        /// produces no image. The iconSize value reaches the callback through the lParam argument.
        /// </summary>
        public static Bitmap ExtractIconFromModuleFile(string moduleFileName, int iconSize)
        {
            if (moduleFileName == null)
            {
                return null;
            }

            var hModule = IntPtr.Zero;

            try
            {
                hModule = ResourcesWinApi.LoadLibraryEx(moduleFileName, IntPtr.Zero, LoadLibraryAsDatafile);

                if (hModule == IntPtr.Zero)
                {
                    return null;
                }

                // Cleared so that an image left from an earlier call is not returned when this
                // module's callback finds nothing.
                largestImage = null;

                ResourcesWinApi.EnumResourceNames(hModule, ResourcesWinApi.RT_GROUP_ICON,
                 new ResourcesWinApi.EnumResNameProcDelegate(EnumGroupIconResNameProc), (IntPtr)iconSize);

                if (largestImage == null)
                {
                    return null;
                }

                return largestImage;
            }
            catch (Exception e)
              when (e.GetType() != typeof(OutOfMemoryException))
            {
                LogExceptionToFile(e);
                return null;
            }
            finally
            {
                // Runs on every exit from the try block, including the early returns, releasing
                // the data-file mapping.
                ResourcesWinApi.FreeLibrary(hModule);
            }
        }

        /// <summary>
        /// Asks Windows for a 256×256 icon from the file. The native handle is then wrapped in an
        /// Icon through the non-public constructor that takes a handle and a bool, reached by
        /// reflection. ToBitmap copies the pixels before the Icon is disposed.
        /// </summary>
        public static Bitmap GetVistaIcon(string fileName)
        {
            try
            {
                var icon = ImagesWinApi.LoadImage(IntPtr.Zero, fileName, (int)ImagesWinApi.ImageType.IMAGE_ICON, 256, 256, (int)ImagesWinApi.LoadImageType.LR_LOADFROMFILE);

                if (icon == IntPtr.Zero)
                {
                    return null;
                }

                using (var i = (Icon)typeof(Icon).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(bool) }, null).Invoke(new object[] { icon, true }))
                {
                    return i.ToBitmap();
                }
            }
            catch (Exception e)
            when (e.GetType() != typeof(OutOfMemoryException))
            {
                LogExceptionToFile(e);
                return null;
            }
        }

        /// <summary>
        /// Reads the raw resource named "__GDF_THUMBNAIL" of type "DATA" from a module and decodes
        /// it, first as a GDI+ image and then as an icon.
        /// </summary>
        public static Bitmap ExtractThumbnailFromGdfModule(string moduleFileName)
        {
            if (moduleFileName == null)
            {
                return null;
            }

            var hModule = IntPtr.Zero;

            try
            {
                hModule = ResourcesWinApi.LoadLibraryEx(moduleFileName, IntPtr.Zero, LoadLibraryAsDatafile);

                if (hModule == IntPtr.Zero)
                {
                    return null;
                }

                var thumbnailInfo = ResourcesWinApi.FindResource(hModule, "__GDF_THUMBNAIL", "DATA");

                if (thumbnailInfo == IntPtr.Zero)
                {
                    return null;
                }

                var thumbnailPointer = ResourcesWinApi.LoadResource(hModule, thumbnailInfo);

                if (thumbnailPointer == IntPtr.Zero)
                {
                    return null;
                }

                var thumbnailLocator = ResourcesWinApi.LockResource(thumbnailPointer);

                if (thumbnailLocator == IntPtr.Zero)
                {
                    return null;
                }

                var thumbnailSize = ResourcesWinApi.SizeofResource(hModule, thumbnailInfo);

                if (thumbnailSize == 0)
                {
                    return null;
                }
                var data = new byte[thumbnailSize];
                // Copies the locked resource bytes into managed memory so they stay valid after
                // FreeLibrary runs in the finally block.
                Marshal.Copy(thumbnailLocator, data, 0, (int)thumbnailSize);

                LogEventToFile("Extracted GDF thumbnail from file");

                Bitmap image = null;

                using (var s = new System.IO.MemoryStream(data))
                {
                    // A decoding failure is swallowed so the icon attempt can still run. The copy
                    // again frees the result from the stream.
                    try { using (var decoded = new Bitmap(s, false)) { image = new Bitmap(decoded); } }
                    catch
                    {
                    }

                    if (image == null)
                        try
                        {
                            // The failed bitmap attempt may have moved the stream, so it is
                            // rewound before the icon decoder reads it.
                            s.Position = 0;
                            using (var icon = new Icon(s))
                            {
                                image = icon.ToBitmap();
                            }
                        }
                        catch
                        {
                        }
                }

                return image;
            }
            catch (Exception e)
              when (e.GetType() != typeof(OutOfMemoryException))
            {
                LogExceptionToFile(e);
                return null;
            }
            finally
            {
                // Only a handle that was actually obtained is freed.
                if (hModule != IntPtr.Zero)
                {
                    ResourcesWinApi.FreeLibrary(hModule);
                }
            }
        }

        /// <summary>
        /// Decodes one RT_ICON resource. The bytes are first tried as a complete image stream GDI+
        /// can read. If that fails, they are treated as a bare icon image with no file header,
        /// which CreateIconFromResourceEx accepts.
        /// </summary>
        private static Bitmap GetImageFromBuffer(byte[] buffer)
        {
            Bitmap image = null;

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                try
                {
                    image = new Bitmap(Image.FromStream(ms, false, true));
                }
                catch
                {
                }
            }

            if (image == null)
            {
                // try converting from .ico to bitmap, may throw an exception..
                IntPtr iconHandle = IntPtr.Zero;
                try
                {
                    // fIcon true asks for an icon rather than a cursor; 0x00030000 is the resource
                    // format version the API documents.
                    iconHandle = ResourcesWinApi.CreateIconFromResourceEx(buffer, (uint)buffer.Length, true, 0x00030000, 0, 0, 0);

                    if (iconHandle != IntPtr.Zero)
                    {
                        // Icon.FromHandle does not take ownership of the handle, so ToBitmap
                        // copies the pixels and the finally block destroys the native icon.
                        image = Icon.FromHandle(iconHandle).ToBitmap();
                    }
                }
                finally
                {
                    if (iconHandle != IntPtr.Zero)
                    {
                        ImagesWinApi.DestroyIcon(iconHandle);
                    }
                }
            }

            return image;
        }

        /// <summary>
        /// Finds, loads and locks one RT_ICON resource by numeric ID, copies its bytes out and
        /// decodes them. A failed step or a zero size yields null.
        /// </summary>
        private static Bitmap LoadIconFromResource(IntPtr hModule, IntPtr lpName)
        {
            var fileIcon = ResourcesWinApi.FindResource(hModule, lpName, ResourcesWinApi.RT_ICON);

            if (fileIcon == IntPtr.Zero)
            {
                return null;
            }

            var fileIconPointer = ResourcesWinApi.LoadResource(hModule, fileIcon);

            if (fileIconPointer == IntPtr.Zero)
            {
                return null;
            }

            var fileIconLocator = ResourcesWinApi.LockResource(fileIconPointer);

            if (fileIconLocator == IntPtr.Zero)
            {
                return null;
            }

            var fileSize = ResourcesWinApi.SizeofResource(hModule, fileIcon);

            if (fileSize == 0)
            {
                return null;
            }

            var data = new byte[fileSize];
            Marshal.Copy(fileIconLocator, data, 0, (int)fileSize);

            return GetImageFromBuffer(data);
        }

        /// <summary>
        /// EnumResourceNames callback for RT_GROUP_ICON. It reads one group directory, picks a
        /// member icon and stores its image in largestImage. Returning true after a failed lookup
        /// moves on to the next group. The final false stops enumeration, so only the first group
        /// that can be locked is examined.
        /// </summary>
        private static bool EnumGroupIconResNameProc(IntPtr hModule, IntPtr lpszType, IntPtr lpszName, IntPtr lParam)
        {
            var iconSize = (int)lParam;

            var groupIcon = ResourcesWinApi.FindResource(hModule, lpszName, lpszType);

            if (groupIcon == IntPtr.Zero)
            {
                return true;
            }

            var groupIconPointer = ResourcesWinApi.LoadResource(hModule, groupIcon);

            if (groupIconPointer == IntPtr.Zero)
            {
                return true;
            }

            var groupIconLocator = ResourcesWinApi.LockResource(groupIconPointer);

            if (groupIconLocator == IntPtr.Zero)
            {
                return true;
            }

            var groupIconData = (ResourcesWinApi.GrpIconDir)Marshal.PtrToStructure(groupIconLocator, typeof(ResourcesWinApi.GrpIconDir));

            // Directory entries sit directly after the GrpIconDir header in memory.
            var dataOffset = groupIconLocator + Marshal.SizeOf(typeof(ResourcesWinApi.GrpIconDir));

            var entrySize = Marshal.SizeOf(typeof(ResourcesWinApi.GrpIconDirEntry));

            // Two picks are tracked. The first is an entry exactly iconSize square with the
            // highest bit count, held in bestWidth and bestInsertionPointIfPossible. The fallback
            // is the widest entry, keeping the highest bit count found at that width.
            int bestInsertionPointIfPossible = -1;
            int bestPutativeInsertionPointID = -1;
            int putativeWidth = 0;
            int bestWidth = 0;
            int bestDepth = 0;

            for (int i = 0; i < groupIconData.idCount; i++)
            {
                var entry = (ResourcesWinApi.GrpIconDirEntry)Marshal.PtrToStructure(dataOffset + (entrySize * i), typeof(ResourcesWinApi.GrpIconDirEntry));
                
                int entryWidth = entry.bWidth == 0 ? 256 : entry.bWidth;
                int entryHeight = entry.bHeight == 0 ? 256 : entry.bHeight;

                // They want an exact match, we found one (in theory)
                if (entryWidth == iconSize && entryHeight == iconSize)
                {
                    if (entry.wBitCount > bestWidth)
                    {
                        bestWidth = entry.wBitCount;
                        bestInsertionPointIfPossible = entry.nId;
                    }
                }

                // Fallback tracking: among entries of the widest size seen so far, keep the
                // deepest bit count. A width of 0 in the directory means 256 and is counted as
                // such.
                if (entryWidth == putativeWidth)
                {
                    if (entry.wBitCount > bestDepth)
                    {
                        bestDepth = entry.wBitCount;
                        bestPutativeInsertionPointID = entry.nId;
                    }
                }

                // Example with iconSize 48 and entries 16px/32-bit, 32px/8-bit, 32px/32-bit and
                // 256px/32-bit: none matches exactly, and the fallback moves from 16 to 32 at
                // 8-bit, then to 32-bit at the same width, then to 256, which is later scaled to
                // 48.
                if (entryWidth > putativeWidth)
                {
                    putativeWidth = entryWidth;
                    bestDepth = entry.wBitCount;
                    bestPutativeInsertionPointID = entry.nId;
                }
            }

            // An exact-size image is stored unscaled. The fallback is scaled to iconSize×iconSize
            // when iconSize is positive, otherwise copied at its own size, and the loaded original
            // is disposed by the using block.
            if (bestInsertionPointIfPossible != -1)
            {
                var icon = LoadIconFromResource(hModule, (IntPtr)bestInsertionPointIfPossible);

                if (icon != null)
                {
                    largestImage = icon;
                }
            }
            else if (bestPutativeInsertionPointID != -1)
            {
                using (Image icon = LoadIconFromResource(hModule, (IntPtr)bestPutativeInsertionPointID))
                {
                    if (icon != null)
                    {
                        if (iconSize > 0)
                        {
                            largestImage = Support.Drawing.GetScaledImage(icon, iconSize, iconSize);
                        }
                        else
                        {
                            largestImage = new Bitmap(icon);
                        }
                    }
                }
            }

            return false;
        }
    }
}
