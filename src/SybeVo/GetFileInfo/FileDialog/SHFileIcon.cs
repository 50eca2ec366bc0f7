/*
 * Turns a Windows CE icon handle into the bytes of a one-image .ico file so that it can be wrapped
 * in a managed Icon. Callers either pass a path to the shell lookup, whose filled buffer yields an
 * icon handle, or name a library whose icon resources are loaded by ID. Both routes hand the
 * handle to GetIconImage and destroy it afterwards. GetIconImage draws the icon into an 8-bit
 * palettized DIB and a 1-bit mask DIB on one memory DC. It then writes the directory header,
 * bitmap header, palette, color bits and mask bits in file order, and patches the image size at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;

namespace SybeVo.GetFileInfo.FileDialog
{
    public sealed class SHFileIcon
    {
        public SHFileIcon()
        {
        }

        /// <summary>
        /// System metric indexes for GetSystemMetrics: the first pair gives the large icon width
        /// and height, the second pair the small icon width and height.
        /// </summary>
        public const int SM_CXICON = 11;
        public const int SM_CYICON = 12;
        public const int SM_CXSMICON = 49;
        public const int SM_CYSMICON = 50;

        /// <summary>
        /// Stock object index handed to GetStockObject; the palette it returns becomes the icon's
        /// color table.
        /// </summary>
        private const int DEFAULT_PALETTE = 15;

        [DllImport("coredll")]
        public static extern int GetSystemMetrics(int nIndex);

        [DllImport("coredll.dll", EntryPoint = "LoadLibrary")]
        internal static extern IntPtr _LoadLibrary(string lpFileName);

        [DllImport("coredll.dll", EntryPoint = "FreeLibrary")]
        internal static extern bool _FreeLibrary(IntPtr hModule);

        [DllImport("coredll.dll", EntryPoint = "LoadImage")]
        internal static extern IntPtr _LoadImage(IntPtr hinst, int lpszName, IMAGE_TYPE uType, int cxDesired, int cyDesired, LR_FLAGS fuLoad);

        [DllImport("coredll", EntryPoint = "GetDC", SetLastError = true)]
        private static extern IntPtr GetDCCE(IntPtr hWnd);

        [DllImport("coredll.dll", EntryPoint = "SelectObject", SetLastError = true)]
        private static extern IntPtr SelectObjectCE(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("coredll")]
        private static extern IntPtr ExtractIconEx(String lpszFile, int nIconIndex, out IntPtr phiconLarge, out IntPtr phiconSmall, int nIcons);

        [DllImport("coredll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        [DllImport("coredll")]
        private static extern bool DeleteObject(IntPtr hGdiObj);

        [DllImport("coredll")]
        private static extern bool DeleteDC(IntPtr hDC);

        [DllImport("coredll")]
        private static extern bool ReleaseDC(IntPtr hWnd, IntPtr hDC);

        private struct ICONINFO
        {
            public uint fIcon;
            public uint xHotspot;
            public uint yHotspot;
            public IntPtr hbmMask;
            public IntPtr hbmColor;
        }

        [DllImport("coredll")]
        private static extern int GetObject(IntPtr hObj, int cb, BITMAP bi);
        private class BITMAP
        {
            public int bmType;
            public int bmWidth;
            public int bmHeight;
            public int bmWidthBytes;
            public Int16 bmPlanes;
            public Int16 bmBitsPixel;
            private IntPtr bmBits;
            public BITMAP()
            {
            }
        }

        [DllImport("coredll")]
        private static extern bool DrawIconEx(IntPtr hdc, int xLeft, int yTop, IntPtr hIcon, int cxWidth, int cyWidth, uint istepIfAniCur, int hbrFlickerFreeDraw, DI_Flags diFlags);
        /// <summary>
        /// DrawIconEx flags: DI_MASK draws only the AND mask, DI_IMAGE only the color image, and
        /// DI_NORMAL both.
        /// </summary>
        private enum DI_Flags : int
        {
            DI_MASK = 0x00000001,
            DI_IMAGE = 0x00000002,
            DI_NORMAL = 0x00000003
        }

        /// <summary>
        /// Sequential layout keeps the ten 4-byte fields in declaration order, so Marshal.SizeOf
        /// reports 40 and the object can go straight to CreateDIBSection. The header's two 16-bit
        /// plane and bit-count fields are packed into biPlanesAndBitcount, with planes in the low
        /// half.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class BITMAPINFOHEADER
        {
            public uint biSize;
            public int biWidth;
            public int biHeight;
            public uint biPlanesAndBitcount;
            public uint biCompression;
            public uint biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public uint biClrUsed;
            public uint biClrImportant;
            public BITMAPINFOHEADER()
            {
            }
        }

        [DllImport("coredll")]
        private static extern IntPtr CreateDIBSection(IntPtr hdc, BITMAPINFOHEADER pbmi, uint iUsage, out IntPtr ppvBits, IntPtr hSection, uint dwOffset);

        [DllImport("coredll")]
        private static extern IntPtr GetStockObject(int fnObject);

        [DllImport("coredll")]
        private static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

        [DllImport("coredll")]
        private static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("coredll")]
        private static extern uint GetPaletteEntries(IntPtr hpal, uint iStartIndex, uint nEntries, int[] lppe);

        [DllImport("coredll")]
        private static extern uint GetSystemPaletteEntries(IntPtr hdc, uint iStartIndex, uint nEntries, int[] lppe);

        private class ICONDIR1
        {
            private Int16 idReserved;
            private Int16 idType;
            private Int16 idCount;
            private byte bWidth;
            private byte bHeight;
            private byte bColorCount;
            private byte bReserved;
            private Int16 wPlanes;
            private Int16 wBitCount;

            private uint dwBytesInRes;
            private uint dwImageOffset;
            public ICONDIR1()
            {
            }
        }

        /// <summary>
        /// Only the exact LargeIcon value selects the large metrics; every other value, including
        /// LargeIcon combined with other flags, yields the small icon size.
        /// </summary>
        public static Size GetSystemIconSize(SHFileInfo.SHGFI fi)
        {
            switch (fi)
            {
                case SHFileInfo.SHGFI.LargeIcon:
                    return new Size(GetSystemMetrics(SM_CXICON), GetSystemMetrics(SM_CYICON));
                default:
                    return new Size(GetSystemMetrics(SM_CXSMICON), GetSystemMetrics(SM_CYSMICON));
            }
        }

        public static System.Drawing.Icon GetFileIcon(string fullPath, SHFileInfo.FILEATT Attributes, SHFileInfo.SHGFI Flags, bool LargeIcon, bool iconNegative)
        {
            // The shell fills this buffer, and the icon handle is read from its first four bytes.
            // That handle is destroyed once its image has been copied into the managed Icon.
            byte[] shfi = new byte[692];
            SHFileInfo.SHGetFileInfo(fullPath, (int)Attributes, shfi, shfi.Length, (int)Flags);
            IntPtr hicon = new IntPtr(BitConverter.ToInt32(shfi, 0));
            Icon ico = new Icon(new MemoryStream(GetIconImage(hicon, LargeIcon, iconNegative)));
            DestroyIcon(hicon);
            return ico;
        }
        /// <summary>
        /// Wraps the single ID in an array and returns the only element of the result.
        /// </summary>
        public static Icon GetFileIcon(string fullPath, int iconNumber, bool LargeIcon, bool iconNegative)
        {
            return GetFileIcon(fullPath, new int[] { iconNumber }, LargeIcon, iconNegative)[0];
        }
        /// <summary>
        /// The library stays loaded for the whole loop so that each LoadImage can reach its
        /// resources, and it is freed only after every handle has been converted and destroyed.
        /// Each ID yields one Icon, in iconNumber order, sized from the same metrics that
        /// GetIconImage uses.
        /// </summary>
        public static Icon[] GetFileIcon(string fullPath, int[] iconNumber, bool LargeIcon, bool iconNegative)
        {
            List<Icon> icons = new List<Icon>(iconNumber.Length);
            IntPtr hLibrary = _LoadLibrary(fullPath);
            for (int i = 0; i < iconNumber.Length; i++)
            {
                IntPtr hicon = _LoadImage(hLibrary, iconNumber[i], SHFileIcon.IMAGE_TYPE.ICON,
                            LargeIcon ? SHFileIcon.GetSystemMetrics(SHFileIcon.SM_CXICON) : SHFileIcon.GetSystemMetrics(SHFileIcon.SM_CXSMICON),
                            LargeIcon ? SHFileIcon.GetSystemMetrics(SHFileIcon.SM_CYICON) : SHFileIcon.GetSystemMetrics(SHFileIcon.SM_CYSMICON), SHFileIcon.LR_FLAGS.DEFAULTCOLOR);
                Icon ico = new Icon(new MemoryStream(GetIconImage(hicon, LargeIcon, iconNegative)));
                icons.Add(ico);
                DestroyIcon(hicon);
            }
            _FreeLibrary(hLibrary);
            return icons.ToArray();
        }

        /// <summary>
        /// uType values for LoadImage; GetFileIcon passes only ICON.
        /// </summary>
        internal enum IMAGE_TYPE
        {
            BITMAP = 0,
            ICON = 1,
            CURSOR = 2,
            ENHMETAFILE = 3
        }
        /// <summary>
        /// Load flags for LoadImage; GetFileIcon passes only DEFAULTCOLOR.
        /// </summary>
        internal enum LR_FLAGS
        {
            DEFAULTCOLOR = 0x00000000,
            MONOCHROME = 0x00000001,
            COLOR = 0x00000002,
            COPYRETURNORG = 0x00000004,
            COPYDELETEORG = 0x00000008,
            LOADFROMFILE = 0x00000010,
            LOADTRANSPARENT = 0x00000020,
            DEFAULTSIZE = 0x00000040,
            VGACOLOR = 0x00000080,
            LOADMAP3DCOLORS = 0x00001000,
            CREATEDIBSECTION = 0x00002000,
            COPYFROMRESOURCE = 0x00004000,
            SHARED = 0x00008000                 
        }

        /// <summary>
        /// Returns a complete single-entry icon file. The two DIB sections and the memory DC
        /// created here are deleted, and the screen DC is released, before returning.
        /// </summary>
        internal static byte[] GetIconImage(IntPtr hIcon, bool bLarge, bool iconNegative)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            // Screen DC used only as the template for the DIB sections and the memory DC.
            IntPtr hdc = GetDCCE(IntPtr.Zero);

            int iWidth = bLarge ? GetSystemMetrics(SM_CXICON) : GetSystemMetrics(SM_CXSMICON);
            int iHeight = bLarge ? GetSystemMetrics(SM_CYICON) : GetSystemMetrics(SM_CYSMICON);
            BITMAPINFOHEADER bi = new BITMAPINFOHEADER();
            bi.biCompression = 0;
            bi.biHeight = iHeight;
            bi.biWidth = iWidth;
            bi.biSize = (uint)Marshal.SizeOf(typeof(BITMAPINFOHEADER));
            // Planes = 1 goes in the low 16 bits and 8 bits per pixel in the high 16 bits,
            // matching the two WORD fields this value stands in for.
            bi.biPlanesAndBitcount = (uint)1 | (8 << 16);
            // Rows are padded to a multiple of 32 bits, and + binds tighter than &. For a 16-pixel
            // width: 16*8+31 = 159, masked to 128 bits, shifted to 16 bytes per row, times 16 rows
            // = 256 bytes.
            bi.biSizeImage = (((uint)iWidth * 8 + 31u & ~31u) >> 3) * (uint)iHeight;
            bi.biXPelsPerMeter = 2834;
            bi.biYPelsPerMeter = 2834;

            IntPtr pdata;
            // pdata receives the DIB's pixel memory, which is read after drawing. The color pass
            // uses DI_IMAGE only, so transparency comes solely from the mask drawn later.
            IntPtr hColor = CreateDIBSection(hdc, bi, 1, out pdata, IntPtr.Zero, 0);
            IntPtr hdcMem = CreateCompatibleDC(hdc);
            IntPtr hOld = SelectObjectCE(hdcMem, hColor);
            DrawIconEx(hdcMem, 0, 0, hIcon, 0, 0, 0, 0, DI_Flags.DI_IMAGE);
            // Restoring the previous bitmap deselects hColor so that it can later be deleted and
            // so the same memory DC can take the mask bitmap.
            SelectObjectCE(hdcMem, hOld);

            // Icon
            bw.Write((Int16)(0)); // reserved
            bw.Write((Int16)(1)); // 1 = icon, 2 = cursor
            bw.Write((Int16)(1)); // number in this directory
            // The casts keep only the low 8 bits of each system metric.
            bw.Write((byte)iWidth);
            bw.Write((byte)iHeight);
            bw.Write((byte)0); //  Color Count = 0 >= 8bit
            bw.Write((byte)0); // Reserved
            bw.Write((ushort)1); //  Planes
            bw.Write((ushort)8); // bits per pixel
            // Position is 14 here: the 6-byte directory header plus the 8 entry bytes written so
            // far. The 4-byte size that follows is patched later from this position.
            int iOffsetSize = (int)ms.Position;
            // Running byte count of the image data: it starts with the 40-byte bitmap header and
            // grows by the palette, the color bits and the mask bits.
            int iRemainder = Marshal.SizeOf(typeof(BITMAPINFOHEADER));
            bw.Write((int)0); // size of image
            // 14 + 8 = 22, the end of the 6-byte header plus one 16-byte entry, which is where the
            // bitmap header starts.
            bw.Write((int)iOffsetSize + 8); // seek offset          
            // Image - copy from memory
            int[] palette = new int[256];
            IntPtr hPalette = GetStockObject(DEFAULT_PALETTE);
            // The returned count sets both the biClrUsed value written below and how many 4-byte
            // palette entries follow the header.
            uint wNumColors = GetPaletteEntries(hPalette, 0, 256, palette);
            iRemainder += (int)wNumColors * 4;
            bw.Write(bi.biSize);
            bw.Write(bi.biWidth);
            // Icon bitmap headers give the combined height of the color and mask bitmaps, so a
            // 16-row icon is written as 32.
            bw.Write((int)(bi.biHeight * 2));
            bw.Write((ushort)bi.biPlanesAndBitcount);
            bw.Write((ushort)(bi.biPlanesAndBitcount >> 16));
            bw.Write((int)bi.biCompression);
            bw.Write((int)bi.biSizeImage);
            bw.Write(bi.biXPelsPerMeter);
            bw.Write(bi.biYPelsPerMeter);
            bw.Write(wNumColors);
            bw.Write((uint)0);

            // Each entry's bytes are written from bit 16 down to bit 0, then a zero byte. With
            // iconNegative set, the bytes are copied unchanged; otherwise each one is XORed with
            // 255, so 0x10 becomes 0xEF.
            if (iconNegative)
            {
                for (int i = 0; i < wNumColors; i++)
                {
                    bw.Write((byte)((palette[i] >> 16) & 255));
                    bw.Write((byte)((palette[i] >> 8) & 255));
                    bw.Write((byte)(palette[i] & 255));
                    bw.Write((byte)0);
                }
            }
            else
            {
                for (int i = 0; i < wNumColors; i++)
                {
                    bw.Write((byte)((palette[i] >> 16) ^ 255));
                    bw.Write((byte)((palette[i] >> 8) ^ 255));
                    bw.Write((byte)((palette[i]) ^ 255));
                    bw.Write((byte)0);
                }
            }
            byte[] bits = new byte[bi.biSizeImage];
            // The DIB rows are already 32-bit aligned, so the whole color block is copied as is.
            Marshal.Copy(pdata, bits, 0, (int)bi.biSizeImage);
            bw.Write(bits, 0, (int)bi.biSizeImage);
            iRemainder += (int)bi.biSizeImage;

            // bi is reused for the mask at 1 bit per pixel: a 16-pixel row needs (16+31 & ~31) >>
            // 3 = 4 bytes, and 16 rows make 64 bytes.
            bi.biPlanesAndBitcount = 1 | (1 << 16);
            bi.biSizeImage = (((uint)iWidth + 31 & ~31u) >> 3) * (uint)iHeight;

            IntPtr hMask = CreateDIBSection(hdc, bi, 0, out pdata, IntPtr.Zero, 0);
            hOld = SelectObjectCE(hdcMem, hMask);
            DrawIconEx(hdcMem, 0, 0, hIcon, 0, 0, 0, 0, DI_Flags.DI_MASK);
            SelectObjectCE(hdcMem, hOld);

            // Image
            for (int y = 0; y < iHeight; y++)
            {
                // Mask bytes are read one at a time using the same padded stride, which gives
                // exactly biSizeImage bytes in total.
                for (int x = 0; x < ((iWidth + 31 & ~31) >> 3); x++)
                {
                    bw.Write(Marshal.ReadByte(pdata, y * ((iWidth + 31 & ~31) >> 3) + x));
                }
            }
            iRemainder += (int)bi.biSizeImage;
            // Go back and update size of the image
            bw.BaseStream.Position = iOffsetSize;
            bw.Write(iRemainder);
            // Both bitmaps are already deselected, so they can be deleted before the DC; the stock
            // palette is not deleted.
            DeleteObject(hColor);
            DeleteObject(hMask);
            DeleteDC(hdcMem);
            ReleaseDC(IntPtr.Zero, hdc);
            return ms.ToArray();
        }
    }
}
