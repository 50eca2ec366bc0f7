/*
 * Checks device helpers on this host: the platform read from the COREDLL_PLATFORM environment
 * variable, Process.Start with quoted arguments, the small file icon, and FolderSearch's separator
 * rules, root limit, free-name search and date sort. Tests that change process-wide state (an
 * environment variable, the current culture) restore it in finally, so later tests start from the
 * defaults.
 */
using System;
using System.IO;
using SybeVo.Diagnostics;
using SybeVo.WMDevice.FileDialog;
using SybeVo.Windows.Forms;
using Xunit;

namespace PocketSkyView.Tests
{
	public class DeviceTests
	{
		[Fact]
		public void GetPlatform_FollowsThePlatformTheDeviceReports()
		{
			try
			{
				// Unset gives PocketPC; the match is case-sensitive, so "SmartPhone" gives
				// Smartphone while "smartphone" falls through to WindowsCE.
				Environment.SetEnvironmentVariable("COREDLL_PLATFORM", null);
				Assert.Equal(PlatformInfo.Platform.PocketPC, PlatformInfo.GetPlatform());
				Environment.SetEnvironmentVariable("COREDLL_PLATFORM", "SmartPhone");
				Assert.Equal(PlatformInfo.Platform.Smartphone, PlatformInfo.GetPlatform());
				Environment.SetEnvironmentVariable("COREDLL_PLATFORM", "smartphone");
				Assert.Equal(PlatformInfo.Platform.WindowsCE, PlatformInfo.GetPlatform());
			}
			finally
			{
				Environment.SetEnvironmentVariable("COREDLL_PLATFORM", null);
			}
		}

		[Fact]
		public void Start_PassesAQuotedArgumentAsOne()
		{
			using (TempDir dir = new TempDir())
			{
				// The quoted path holds a blank and must reach touch as one argument, so exactly
				// two files appear, not three.
				Assert.True(Process.Start("touch", "\"" + Path.Combine(dir.Path, "a b.txt") + "\" " + Path.Combine(dir.Path, "c"), true));
				string[] made = Array.ConvertAll(Directory.GetFiles(dir.Path), Path.GetFileName);
				// Directory.GetFiles gives no set order, so the names are sorted ordinally before
				// comparing.
				Array.Sort(made, StringComparer.Ordinal);
				Assert.Equal(new[] { "a b.txt", "c" }, made);
				// A program that does not exist makes Start return false rather than throw.
				Assert.False(Process.Start(Path.Combine(dir.Path, "missing"), "", true));
			}
		}

		[Fact]
		public void GetFileIcon_DrawsABlankIconOfTheSmallSystemSize()
		{
			// Asks for the small icon of a directory with an empty path; the result must be the 16
			// by 16 small size.
			using (System.Drawing.Icon icon = SybeVo.GetFileInfo.FileDialog.SHFileIcon.GetFileIcon("", SybeVo.GetFileInfo.FileDialog.SHFileInfo.FILEATT.Directory,
				SybeVo.GetFileInfo.FileDialog.SHFileInfo.SHGFI.SmallIcon | SybeVo.GetFileInfo.FileDialog.SHFileInfo.SHGFI.Icon, false, false))
			{
				Assert.Equal(new System.Drawing.Size(16, 16), icon.Size);
			}
		}

		[Fact]
		public void FolderSearch_RootsAndSeparators()
		{
			// Every trailing separator is removed, but a path of separators only keeps one, and
			// empty stays empty.
			Assert.Equal("/a/b", FolderSearch.RemoveLastDirectorySeparatorChar("/a/b//"));
			Assert.Equal("/", FolderSearch.RemoveLastDirectorySeparatorChar("///"));
			Assert.Equal(string.Empty, FolderSearch.RemoveLastDirectorySeparatorChar(string.Empty));
			Assert.True(FolderSearch.IsRootFolder("/"));
			Assert.False(FolderSearch.IsRootFolder("/tmp"));
			Assert.False(FolderSearch.IsRootFolder("tmp"));
			Assert.Equal(RootFolderType.RootWithOutVolume, FolderSearch.IsRootFolderType("/"));
			Assert.Equal(RootFolderType.NotRoot, FolderSearch.IsRootFolderType("/tmp"));
		}

		[Fact]
		public void FolderSearch_StopsAtItsRootAndFindsAFreeFolderName()
		{
			using (TempDir dir = new TempDir())
			{
				FolderSearch fs = new FolderSearch(new LoadString(PlatformInfo.Platform.PocketPC, PlatformInfo.OSEdition.Unknown));
				// The root carries a trailing slash and the location a "/." part; both must
				// normalise to dir.Path, as asserted after the rejected assignments.
				fs.RootFolderPath = dir.Path + "/";
				fs.Location = Path.Combine(dir.Path, ".");
				Assert.True(fs.IsNowRootFolder());
				Assert.False(fs.UpFolder());
				// Paths above the root or missing throw and leave Location unchanged.
				Assert.Throws<ArgumentException>(() => fs.Location = "/");
				Assert.Throws<ArgumentException>(() => fs.Location = Path.Combine(dir.Path, ".."));
				Assert.Throws<DirectoryNotFoundException>(() => fs.Location = Path.Combine(dir.Path, "gone"));
				Assert.Equal(dir.Path, fs.Location);

				Assert.Equal("New Folder", fs.GetNewFolderName("New Folder").Name);
				Directory.CreateDirectory(Path.Combine(dir.Path, "New Folder"));
				Directory.CreateDirectory(Path.Combine(dir.Path, "New Folder (2)"));
				// With "New Folder" and "New Folder (2)" taken, the first free name is "New Folder
				// (3)".
				Assert.Equal("New Folder (3)", fs.GetNewFolderName("New Folder").Name);
			}
		}

		[Fact]
		public void FolderSearch_SortsByDateInTimeOrder()
		{
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			using (TempDir dir = new TempDir())
			{
				// Month first: "12/01/2020" comes after "01/02/2021" as text.
				System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
				try
				{
					File.WriteAllText(Path.Combine(dir.Path, "new.txt"), "");
					File.SetLastWriteTime(Path.Combine(dir.Path, "new.txt"), new DateTime(2021, 1, 2));
					File.WriteAllText(Path.Combine(dir.Path, "old.txt"), "");
					File.SetLastWriteTime(Path.Combine(dir.Path, "old.txt"), new DateTime(2020, 12, 1));
					FolderSearch fs = new FolderSearch(new LoadString(PlatformInfo.Platform.PocketPC, PlatformInfo.OSEdition.Unknown));
					fs.FastSearch = true;
					fs.Location = dir.Path;
					fs.SortKey = SortKeyType.Date;
					fs.GetFile();
					// old.txt has the earlier write time, so the date sort must put it first.
					Assert.Equal(new[] { "old.txt", "new.txt" }, fs.ConvertAll(entry => entry.Name).ToArray());
				}
				finally
				{
					System.Threading.Thread.CurrentThread.CurrentCulture = culture;
				}
			}
		}
	}
}
