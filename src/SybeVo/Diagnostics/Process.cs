using System;
using System.Runtime.InteropServices;

namespace SybeVo.Diagnostics
{
#pragma warning disable 1591
    /// <summary>
    /// Standalone class for creating a process in WinCE/PPC
    /// </summary>
    public class Process
    {
        const int SW_SHOW = 5;
        const uint SEE_MASK_INVOKEIDLIST = 12;

        [DllImport("CoreDll.DLL", SetLastError = true)]
        private extern static int CreateProcess(
            string imageName, string cmdLine,
            IntPtr lpProcessAttributes, IntPtr lpThreadAttributes,
            int boolInheritHandles, int dwCreationFlags,
            IntPtr lpEnvironment, IntPtr lpszCurrentDir,
            byte[] si, ProcessInfo pi);
        [DllImport("CoreDll.dll")]
        private extern static int GetLastError();
        [DllImport("CoreDll.dll")]
        private extern static int WaitForSingleObject(IntPtr Handle, int Wait);
        [DllImport("Coredll.dll")]
        private static extern IntPtr LocalAlloc(int flags, int size);
        [DllImport("Coredll.dll")]
        private static extern IntPtr LocalFree(IntPtr ptr);
        [DllImport("Coredll.dll", SetLastError = true)]
        private static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);
        [DllImport("Coredll.dll")]
        private static extern bool CloseHandle(IntPtr handle);

		/// <summary>
		/// ProcessInfo class for CreateProcess()
		/// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class ProcessInfo
        {
            public  System.IntPtr hProcess;
            public  System.IntPtr hThread;
            public  int ProcessId;
            public  int ThreadId;
        }

        /// <summary>
		/// Shell?î¼?¡ì˜ ?„ë¡œê·¸ë¨???Í·? ë§¤ê°œë³€??
		/// </summary>
        public struct SHELLEXECUTEINFO
        {
            /// <summary>
            /// Field order and sizes must match the native structure, since it is passed by
            /// reference to ShellExecuteEx.
            /// </summary>
            public uint cbSize;
            public uint fMask;
            public IntPtr hwnd;
            public IntPtr lpVerb;
            public IntPtr lpFile;
            public IntPtr lpParameters;
            public IntPtr lpDirectory;
            public int nShow;
            public IntPtr hInstApp;
            public IntPtr lpIDList;
            public IntPtr lpClass;
            public IntPtr hkeyClass;
            public uint dwHotKey;
            public IntPtr hIcon;
            public IntPtr hProcess;
        }

		/// <summary>
		/// Create a process in PPC/WinCE
		/// </summary>
		/// <param name="ExeName">full path name of the module.</param>
		/// <param name="CmdLine">the command line to be executed.</param>
		/// <param name="pi">reference of the ProcessInfo object to be returned.</param>
		/// <param name="wait">If true, It waits until the process will be terminated. Otherwise, It returns immediately in WinCE/PPC.</param>
        public static bool CreateProcess(string ExeName, string CmdLine, ProcessInfo pi, bool wait)
        {
            int INFINITE = -1;
            // A null pi gets a local object, so the caller cannot see the returned handles or ids.
            if(pi == null) pi = new ProcessInfo();
            // Passed as the startup-info block; it is all zeros.
            byte[] si = new byte[128];
            // A process that could not be started returns false, with nothing to wait for.
            if(CreateProcess(ExeName, CmdLine, IntPtr.Zero, IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero, si, pi) == 0)
                return false;
            if(wait){
                // With INFINITE (-1) this blocks the calling thread until the started process
                // exits.
                WaitForSingleObject(pi.hProcess, INFINITE);
            }
            return true;
        }

		/// <summary>
		///  Execute a program entered in 'filepath'.
		/// </summary>
		/// <param name="filepath">file path of the program to be executed.</param>
		public static bool Start(string filepath){
			// Length in bytes of the UTF-16 path plus a two-byte terminating null; for "\a.exe" (6
			// chars) that is 6 * 2 + 2 = 14 bytes.
			int sttpath_len = filepath.Length * 2 + 2;
			// 0x40 asks LocalAlloc to zero the block, so the last two bytes stay zero and act as
			// the string terminator.
			IntPtr pstpath = LocalAlloc(0x40, sttpath_len);
			// Copies only the character bytes (sttpath_len - 2), leaving the zeroed terminator in
			// place.
			Marshal.Copy(System.Text.Encoding.Unicode.GetBytes(filepath), 0, pstpath, sttpath_len-2);
		
			SHELLEXECUTEINFO shellInfo = new SHELLEXECUTEINFO();
			// 60 is the byte size of SHELLEXECUTEINFO with 4-byte pointers: fifteen 4-byte fields,
			// 15 * 4 = 60.
			shellInfo.cbSize = 60;
			shellInfo.dwHotKey = 0;
			shellInfo.fMask = 0;
			shellInfo.hIcon = IntPtr.Zero;
			shellInfo.hInstApp = IntPtr.Zero;
			shellInfo.hProcess = IntPtr.Zero;
			shellInfo.lpClass = IntPtr.Zero;
			shellInfo.lpDirectory = IntPtr.Zero;
			shellInfo.lpIDList = IntPtr.Zero;
			shellInfo.lpParameters = IntPtr.Zero;
			shellInfo.lpVerb = IntPtr.Zero;
			shellInfo.nShow = 0;
			shellInfo.lpFile = pstpath;

			// The path buffer must stay allocated until ShellExecuteEx returns, so it is freed
			// only after this call.
			bool reval = ShellExecuteEx(ref shellInfo);
			LocalFree(pstpath);
			return reval;
		}

		/// <summary>
		/// Execute a program entered in 'progPath' with the command line parameters 'param'.
		/// </summary>
		/// <param name="progPath">file path of the program to be executed.</param>
		/// <param name="param">command line parameters</param>
        public static bool Start(string progPath, string param)
        {
            return Start(progPath, param, false);
        }

		/// <summary>
		/// Execute a program entered in 'progPath' with the command line parameters 'param'.
		/// </summary>
		/// <param name="progPath">file path of the program to be executed.</param>
		/// <param name="param">command line parameters</param>
        public static bool Start(string progPath, string param, bool wait)
        {
			// The handles written into pi are not returned to the caller, so they are closed here.
			ProcessInfo pi = new ProcessInfo();
            bool started = CreateProcess(progPath, param, pi, wait);
            CloseHandle(pi.hThread);
            CloseHandle(pi.hProcess);
            return started;
        }
    }
}
