/*
 * Reads string and menu-item text resources out of a native module through coredll. Each public
 * reader that takes a module name loads it with LoadLibrary, reads one id at a time, and frees the
 * module before returning. Strings go into a reused 2048-character buffer; menu text goes into a
 * locally allocated native buffer built by the nested helpers. The range and list readers turn
 * each missing or failing id into an empty string, so positions in the result line up with the
 * requested ids. The single-id readers wrap the array readers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace SybeVo.GetFileInfo.FileDialog
{
    public class ReadDLLResources
    {

        [DllImport("coredll.dll", EntryPoint = "LoadLibrary")]
        internal static extern IntPtr _LoadLibrary(string lpFileName);

        [DllImport("coredll.dll", EntryPoint = "FreeLibrary")]
        internal static extern bool _FreeLibrary(IntPtr hModule);

        [DllImport("coredll.dll", EntryPoint = "LoadResource")]
        internal static extern IntPtr _LoadResource(IntPtr hModule, IntPtr hResInfo);// ** HRSRC areg = IntPtr

        [DllImport("coredll.dll", EntryPoint = "LoadString")]
        private static extern IntPtr _LoadString(IntPtr HInstance, int uID, StringBuilder lpBuffer, int nBufferMax);

        private const int stringBufferLength = 2048;
        private const int menuStringBufferLength = 256;

        /// <summary>
        /// Returns the string for one id, or an empty string when the module cannot be loaded or
        /// the id has no string.
        /// </summary>
        public static string LoadString(string dllname, int id)
        {
            string[] retstr = LoadString(dllname, new int[] { id });
            return (retstr.Length > 0 ? retstr[0] : string.Empty);
        }

        /// <summary>
        /// Returns one entry per id from startid to endid inclusive; for example, 100 to 102 gives
        /// three entries. The array is empty if the module fails to load, and an endid below
        /// startid also gives an empty array.
        /// </summary>
        public static string[] LoadString(string dllname, int startid, int endid)
        {

            IntPtr lpMsgBuf = IntPtr.Zero;
            IntPtr hInstance;
            StringBuilder lpBuffer = new StringBuilder(stringBufferLength);
            List<string> retBuffer = new List<string>();

            try { hInstance = _LoadLibrary(dllname); }
            catch { return new string[0]; }

            if (hInstance.Equals(IntPtr.Zero))
            {
                return new string[0];
            }


            int i;
            for (i = startid; i < endid + 1; i++)
            {
                try
                {
                    // LoadString returns the number of characters copied, so zero means there is
                    // no string for this id. The buffer is reused and overwritten on each call.
                    lpMsgBuf = _LoadString(hInstance, i, lpBuffer, stringBufferLength);
                    retBuffer.Add(lpMsgBuf.ToInt32() != 0 ? lpBuffer.ToString() : string.Empty);
                }
                catch
                {
                    retBuffer.Add(string.Empty);
                }
            }

            try
            {
                _FreeLibrary(hInstance);
                return retBuffer.ToArray();
            }
            catch
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Works like the range reader but over an explicit id list, keeping the list's order and
        /// length in the result.
        /// </summary>
        public static string[] LoadString(string dllname, int[] id)
        {

            IntPtr lpMsgBuf = IntPtr.Zero;
            IntPtr hInstance;
            StringBuilder lpBuffer = new StringBuilder(stringBufferLength);
            List<string> retBuffer = new List<string>();

            try { hInstance = _LoadLibrary(dllname); }
            catch { return new string[0]; }


            if (hInstance.Equals(IntPtr.Zero))
            {
                return new string[0];
            }

            int i;
            for (i = 0; i < id.Length; i++)
            {
                try
                {
                    lpMsgBuf = _LoadString(hInstance, id[i], lpBuffer, stringBufferLength);
                    retBuffer.Add(lpMsgBuf.ToInt32() != 0 ? lpBuffer.ToString() : string.Empty);
                }
                catch
                {
                    retBuffer.Add(string.Empty);
                }
            }

            try
            {
                _FreeLibrary(hInstance);
                return retBuffer.ToArray();
            }
            catch
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Scans every id from 0 up to, but not including, 0xffff and keeps only the ids that have
        /// a string, keyed by the id's decimal text; for example, id 42 is stored under "42".
        /// </summary>
        public static Dictionary<string, string> LoadString(string dllname)
        {
            IntPtr lpMsgBuf;
            IntPtr hInstance;
            Dictionary<string, string> retDictionary = new Dictionary<string, string>();
            StringBuilder lpBuffer = new StringBuilder(stringBufferLength);
            hInstance = _LoadLibrary(dllname);
            if (hInstance.Equals(IntPtr.Zero))
            {
                return retDictionary;
            }

            int i;
            for (i = 0; i < 0xffff; i++)
            {
                lpMsgBuf = _LoadString(hInstance, i, lpBuffer, stringBufferLength);
                if (lpMsgBuf.ToInt32() != 0)
                {
                    retDictionary.Add(i.ToString(), lpBuffer.ToString());
                }
            }

            _FreeLibrary(hInstance);
            return retDictionary;
        }

        /// <summary>
        /// Allocates and frees the zero-initialised local memory that serves as the native text
        /// buffer for the menu reader.
        /// </summary>
        private class ManagedStringPointer
        {
            [DllImport("coredll.dll", EntryPoint = "LocalAlloc", SetLastError = true)]
            static extern IntPtr LocalAlloc(int uFlags, int uBytes); // Flag = int

            [DllImport("coredll.dll", EntryPoint = "LocalFree", SetLastError = true)]
            private static extern IntPtr LocalFree(IntPtr hMem);

            [DllImport("coredll.dll", EntryPoint = "LocalReAlloc", SetLastError = true)]
            private static extern IntPtr LocalReAlloc(IntPtr hMem, int uBytes, int fuFlags); // Flag = int

            private const int LMEM_FIXED = 0x0000;
            private const int LMEM_MOVABLE = 0x0002;
            private const int LMEM_ZEROINIT = 0x0040;
            private const int LPTR = 0x0040;

            public static IntPtr AllocHLocal(int cb)
            {
                // Zero-initialised memory is what leaves a terminating null after the characters
                // copied in StringToHLocalUni.
                return LocalAlloc((LMEM_ZEROINIT), cb);
            }

            public static void FreeHLocal(IntPtr hlocal)
            {
                if (!hlocal.Equals(IntPtr.Zero))
                {
                    IntPtr zero = new IntPtr();
                    // LocalFree returns null on success, so any other result is raised as an
                    // ArgumentException.
                    if (!zero.Equals(LocalFree(hlocal)))
                    {
                        throw new ArgumentException();
                    }
                    hlocal = IntPtr.Zero;
                }
            }

            public static IntPtr ReAllocHLocal(IntPtr pv, int cb)
            {
                IntPtr local = LocalReAlloc(pv, cb, (LMEM_MOVABLE));
                if (local.Equals(IntPtr.Zero))
                {
                    throw new OutOfMemoryException();
                }
                return local;
            }

            public static IntPtr StringToHLocalUni(string s)
            {
                if (s == null)
                {
                    // A null string yields a null pointer, which the menu reader uses for its
                    // first, length-only query.
                    return IntPtr.Zero;
                }

                int length = s.Length;
                // Two bytes per UTF-16 character plus two for the terminator: "abc" needs 8 bytes,
                // of which 6 are copied and the last 2 stay zero from the allocation.
                int cb = (1 + length) * 2;
                IntPtr ptr = AllocHLocal(cb);
                if (ptr.Equals(IntPtr.Zero))
                {
                    throw new OutOfMemoryException();
                }
                Marshal.Copy(s.ToCharArray(), 0, ptr, s.Length);
                return ptr;
            }
        }

        /// <summary>
        /// Holds only a native pointer, so it takes a pointer-sized slot inside MENUITEMINFO. Free
        /// must be called to release the memory it points to.
        /// </summary>
        private struct StringPtr
        {
            private IntPtr szString;
            public StringPtr(string s)
            {
                szString = ManagedStringPointer.StringToHLocalUni(s);
            }

            public override string ToString()
            {
                return Marshal.PtrToStringUni(szString);
            }

            public void Free()
            {
                ManagedStringPointer.FreeHLocal(szString);
            }
        }

        /// <summary>
        /// Managed mirror of the native menu-item structure passed by reference to
        /// GetMenuItemInfoW. Dispose releases only the text buffer held in dwTypeData.
        /// </summary>
        private struct MENUITEMINFO : IDisposable
        {
            public uint cbSize;
            public uint fMask;
            public uint fType;
            public uint fState;
            public Int32 wID;
            public Int32 hSubMenu;
            public Int32 hbmpChecked;
            public Int32 hbmpUnchecked;
            public Int32 dwItemData;
            public StringPtr dwTypeData;
            public uint cch;
            public Int32 hbmpItem;

            public void Dispose()
            {
                this.dwTypeData.Free();
            }
        }

        /// <summary>
        /// Name is the menu resource id passed to LoadMenuW, and ID is the item identifier, looked
        /// up by command rather than by position.
        /// </summary>
        public class LoadMenuStringsParameter
        {
            public int Name;
            public int ID;
            public LoadMenuStringsParameter(int Name, int ID)
            {
                this.Name = Name;
                this.ID = ID;
            }
        }

        [DllImport("coredll.dll", EntryPoint = "LoadMenuW")]
        internal static extern IntPtr _LoadMenuW(IntPtr HInstance, int lpString);

        [DllImport("coredll.dll", EntryPoint = "GetMenuItemInfoW")]
        private static extern bool _GetMenuItemInfoW(IntPtr hMenu, int uItem, bool fByPosition, ref MENUITEMINFO lpmii);

        [DllImport("coredll.dll", EntryPoint = "DestroyMenu")]
        private static extern bool _DestroyMenu(IntPtr hMenu);

        public static string LoadMenuString(string dllName, int menuName, int menuID)
        {
            string[] retstr = LoadMenuString(dllName, new LoadMenuStringsParameter[] { new LoadMenuStringsParameter(menuName, menuID) });
            return (retstr.Length > 0 ? retstr[0] : string.Empty);
        }

        /// <summary>
        /// Reads one menu string per parameter, with the module loaded once. The finally block
        /// frees the module even if a read throws, and items that fail come back as empty strings
        /// from GetMenuString.
        /// </summary>
        public static string[] LoadMenuString(string dllName, LoadMenuStringsParameter[] param)
        {
            if (param.Length < 0)
            {
                throw new ArgumentException();
            }
            IntPtr hDll;
            List<string> retBuffer = new List<string>();

            try { hDll = _LoadLibrary(dllName); }
            catch { return new string[0]; }

            if (hDll.Equals(IntPtr.Zero))
            {
                return new string[0];
            }

            int i;
            try
            {
                for (i = 0; i < param.Length; i++)
                {
                    retBuffer.Add(GetMenuString(hDll, param[i]));
                }
                return retBuffer.ToArray();
            }
            finally
            {
                _FreeLibrary(hDll);
            }
        }



        /// <summary>
        /// Takes a module handle that is already loaded and leaves it loaded; only the menu and the
        /// text buffer are released here.
        /// </summary>
        public static string GetMenuString(IntPtr lib, LoadMenuStringsParameter param)
        {
            MENUITEMINFO mii = new MENUITEMINFO();
            mii.cbSize = (uint)Marshal.SizeOf(typeof(MENUITEMINFO));
            mii.fMask = 0x00000010;
            mii.fType = 0x00000000;
            mii.dwTypeData = new StringPtr(null);


            try
            {
                IntPtr menuHandle = _LoadMenuW(lib, param.Name);
                // try/finally rather than using: mii is a struct, and using would dispose a copy
                // taken before the text buffer below is made.
                try
                {
                    // First pass: with a null text pointer, the call only stores the text length
                    // in cch, for example 4 for "Open".
                    _GetMenuItemInfoW(menuHandle, param.ID, false, ref mii);

                    StringBuilder str = new StringBuilder();
                    // Builds cch + 1 spaces so the native buffer has room for the text and its
                    // terminator; for "Open" that is 5 characters.
                    for (int i = 0; i < mii.cch + 1; i++)
                    {
                        str.Append(" ");
                    }
                    // The buffer from the first pass was built from null and so holds no
                    // allocation; this replaces it.
                    mii.dwTypeData = new StringPtr(str.ToString());

                    // cch now counts the terminator too, since it is the size of the buffer
                    // offered to the second call.
                    mii.cch = mii.cch + 1;
                    _GetMenuItemInfoW(menuHandle, param.ID, false, ref mii);

                    // An item with no text leaves the single-space buffer unchanged, and that is
                    // turned into an empty string.
                    return (mii.dwTypeData.ToString().Equals(" ") ? string.Empty : mii.dwTypeData.ToString());
                }
                finally
                {
                    mii.Dispose();
                    _DestroyMenu(menuHandle);
                }
            }
            catch
            {
                // Any failure while loading the menu or reading the item yields an empty string
                // instead of an exception.
                return string.Empty;
            }
        }
    }
}
