/*
 * Identifies the Windows CE device type and OS edition and reads the OEM info string by calling
 * SystemParametersInfo in CoreDll.dll through P/Invoke. GetPlatform's result is the input that
 * GetPlatformEdition combines with the OS version; GetOEMInfo stands alone.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace SybeVo.WMDevice.FileDialog
{
	public sealed class PlatformInfo
	{
		public enum OSEdition 
		{ 
			Unknown		= 0,
			PPC2000		= 1,
			PPC2002		= 2,
			PPC2003		= 3,
			PPC2003SE	= 4,
			WM2005		= 5,
            WM2006      = 6
		}

		public enum Platform 
		{ 
			WindowsCE	= 0, 
			PocketPC	= 1, 
			Smartphone	= 2
		}

		const uint SPI_GETPLATFORMTYPE	= 0x0101;
		const uint SPI_GETOEMINFO		= 0x0102;
		[DllImport("CoreDll.dll")]
		internal static extern bool SystemParametersInfo(uint uiAction,uint uiParam,byte[] pvParam,uint fWinIni);

		[DllImport("CoreDll.dll")]
	       internal static extern bool SystemParametersInfo(uint uiAction, uint uiParam, StringBuilder pvParam, uint fWinIni);

		/// <summary>
		/// A 200-character buffer receives the platform name; the match is exact and
		/// case-sensitive, and any other string leaves WindowsCE.
		/// </summary>
		public static Platform GetPlatform()
		{
			Platform plat = Platform.WindowsCE;
	            
			StringBuilder buf = new StringBuilder(200);
			SystemParametersInfo( SPI_GETPLATFORMTYPE, 200, buf, 0);

			switch(buf.ToString())
			{
				case "PocketPC":		plat = Platform.PocketPC;		break;
				case "SmartPhone":	plat = Platform.Smartphone;		break;
			}
			return plat;
		}

		/// <summary>
		/// Examples: 4.21 gives PPC2003SE and 4.20 PPC2003; 5.2 gives WM2006 and 5.1 WM2005;
		/// version 3 splits on plat; any other major version gives Unknown.
		/// </summary>
		public static OSEdition GetPlatformEdition(Platform plat)
		{
			if(System.Environment.OSVersion.Version.Major == 3)	// WindowsCE 3.x
			{
				if(plat == Platform.PocketPC || plat == Platform.Smartphone)
					return OSEdition.PPC2002;
				else
					return OSEdition.PPC2000;
			}
			else if(System.Environment.OSVersion.Version.Major == 4)	// WindowsCE 4.0
			{
				if(System.Environment.OSVersion.Version.Minor > 20)	
					return OSEdition.PPC2003SE;
				else
					return OSEdition.PPC2003;
			}
			else if(System.Environment.OSVersion.Version.Major == 5)	// WindowsCE 5.0
			{
				if(System.Environment.OSVersion.Version.Minor > 1)
					return OSEdition.WM2006;
				else
					return OSEdition.WM2005;
			}

			return OSEdition.Unknown;
		}

		public static string GetOEMInfo()
		{
			byte[] buf = new byte[128];
			int len = buf.Length;
			// The buffer size is written into the first four bytes before the call; 128 bytes hold
			// at most 64 UTF-16 characters, and an exception from the native call also gives an
			// empty string.
			BitConverter.GetBytes(len).CopyTo(buf, 0);
			
			try
			{
				// A failed call leaves the length prefix in the buffer, which is no OEM string.
				if (!SystemParametersInfo(SPI_GETOEMINFO, (uint)len, buf, 0))
					return "";

			}
			catch{ return "";}
			// The buffer is decoded as UTF-16 and padding NULs are removed.
			return Encoding.Unicode.GetString(buf, 0, len).Replace("\0", "");
		}
	}
}
