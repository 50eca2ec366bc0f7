/*
 * Extracts ZIP archives through one of two native unzip libraries behind the IArchiver interface.
 * Archiver holds a chosen implementation and forwards every interface call to it. It also offers
 * the path-quoting helpers that both implementations use to build the command line. UnZip32 and
 * UnZip differ only in the library they call and in one extra option on the extract command.
 * Extract checks the file, the library, its busy state and the archive before running the command,
 * and reports each failure as an ApplicationException.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace SybeVo.PocketSkyView
{
    public class Archiver : IArchiver
    {
        /// <summary>
        /// Public and settable, so the implementation can be swapped after construction; each
        /// member forwards to whatever it holds at call time.
        /// </summary>
        public IArchiver Method;

        public Archiver(IArchiver archiver)
        {
            Method = archiver;
        }

        #region IArchiver メンバ

        public Version Version
        {
            get { return Method.Version; }
        }

        public bool Check(string fileName)
        {
            return Method.Check(fileName);
        }

        public bool Running
        {
            get { return Method.Running; }
        }

        public bool Extract(string fileName, string extractDir)
        {
            return Method.Extract(fileName, extractDir);
        }

        /// <summary>
        /// Strips trailing backslashes, then wraps the name in double quotes when it contains a
        /// space after the first character, so it stays one argument: \My Docs\a.zip becomes "\My
        /// Docs\a.zip" with the quotes.
        /// </summary>
        public static string ToValidFileName(string filename)
        {
            if (filename.EndsWith(@"\"))
                filename = filename.TrimEnd('\\');

            if (filename.IndexOf(' ') > 0)
                filename = string.Format("\"{0}\"", filename);

            return filename;
        }

        /// <summary>
        /// Ensures a trailing backslash, then quotes the same way: \Temp becomes \Temp\, and \My
        /// Maps becomes "\My Maps\" with the quotes.
        /// </summary>
        public static string ToValidDirName(string dirname)
        {
            if (!dirname.EndsWith(@"\"))
                dirname += @"\";

            if (dirname.IndexOf(' ') > 0)
                dirname = string.Format("\"{0}\"", dirname);

            return dirname;
        }


        #endregion
    }

    public class UnZip32 : IArchiver
    {
        [DllImport("unzip32.dll", EntryPoint = "UnZipGetVersion")]
        static extern UInt16 UnZipGetVersion();

        [DllImport("unzip32.dll", EntryPoint = "UnZipCheckArchive")]
        static extern bool UnZipCheckArchive(
            string fileName,
            int mode);

        [DllImport("unzip32.dll", EntryPoint = "UnZipGetRunning")]
        static extern bool UnZipGetRunning();

        [DllImport("unzip32.dll", EntryPoint = "UnZip")]
        static extern int UnZipCmd(
            int hwnd,
            string cmdline,
            string output,
            int size);

        #region IArchiver Members

        public Version Version
        {
            // Turns the numeric version into text and puts a dot after its first digit; for
            // example, 541 becomes 5.41, read as major 5, minor 41.
            get { return new Version(UnZipGetVersion().ToString().Insert(1, ".")); }
        }

        public bool Check(string fileName)
        {
            return UnZipCheckArchive(fileName, 0);
        }

        public bool Running
        {
            get { return UnZipGetRunning(); }
        }

        public bool Extract(string archiveFile, string extractDir)
        {
            if (!File.Exists(archiveFile))
                throw new ApplicationException("File not found");

            try
            {
                // Called only to probe the library. If it cannot be loaded or the entry point is
                // missing, the exception is turned into an ApplicationException.
                UnZipGetVersion();
            }
            catch
            {
                throw new ApplicationException("UnZip32.dll not found");
            }

            // Refuses to start while the library reports work in progress.
            if (Running)
                throw new ApplicationException("UnZip32.dll running");

            if (!Check(archiveFile))
                throw new ApplicationException("ZIP file is wrong");

            archiveFile = Archiver.ToValidFileName(archiveFile);
            extractDir = Archiver.ToValidDirName(extractDir);
            // Runs the library's command-line entry with no window handle and no output buffer.
            // Any non-zero result is a failure, so the method returns true or throws, never false.
            int result = UnZipCmd(0, string.Format("-x --i {0} {1}", archiveFile, extractDir), null, 0);
            if (result != 0)
            {
                throw new ApplicationException("UnZip.dll failed");
            }
            return true;

        }

        #endregion
    }

    public class UnZip : IArchiver
    {
        [DllImport("unzip.dll", EntryPoint="UnZipGetVersion")]
        static extern UInt16 UnZipGetVersion();

        [DllImport("unzip.dll", EntryPoint = "UnZipCheckArchive")]
        static extern bool UnZipCheckArchive(
            string fileName,
            int mode);

        [DllImport("unzip.dll", EntryPoint="UnZipGetRunning")]
        static extern bool UnZipGetRunning();

        [DllImport("unzip.dll", EntryPoint = "UnZip")]
        static extern int UnZipCmd(
            int hwnd,
            string cmdline,
            string output,
            int size);

        #region IArchiver Members

        public Version Version
        {
            get { return new Version(UnZipGetVersion().ToString().Insert(1, ".")); }
        }

        public bool Check(string fileName)
        {
            return UnZipCheckArchive(fileName, 0);
        }

        public bool Running
        {
            get { return UnZipGetRunning(); }
        }

        public bool Extract(string archiveFile, string extractDir)
        {
            if (!File.Exists(archiveFile))
                throw new ApplicationException("File not found");

            try
            {
                UnZipGetVersion();
            }
            catch
            {
                throw new ApplicationException("UnZip32.dll not found");
            }

            if (Running)
                throw new ApplicationException("UnZip32.dll running");

            if (!Check(archiveFile))
                throw new ApplicationException("ZIP file is wrong");

            archiveFile = Archiver.ToValidFileName(archiveFile);
            extractDir = Archiver.ToValidDirName(extractDir);
            // Same sequence as UnZip32.Extract, but against unzip.dll and with a command line that
            // lacks the --i option.
            int result = UnZipCmd(0, string.Format("-x {0} {1}", archiveFile, extractDir), null, 0);
            if (result != 0)
            {
                throw new ApplicationException("UnZip.dll failed");
            }
            return true;

        }

        #endregion
    }
}
