/*
 * Round-trips Parameter through its settings file. Fresh resets whatever GetInstance returns to
 * the defaults and points FilePath at a temp folder, so each test starts from the same state.
 * Write then Read must restore every setting, Read of a missing file returns false, and numbers
 * that fail to parse fall back to fixed values, not to what was set before.
 */
using System.IO;
using SybeVo.PocketSkyView;
using Xunit;

namespace PocketSkyView.Tests
{
	public class ParameterTests
	{
		/// <summary>
		/// The formats in combo-box order: GetApp(i) and GetApp(ComboTypes[i]) must be the same
		/// object.
		/// </summary>
		private static readonly WorkFileType[] ComboTypes =
			{ WorkFileType.Text, WorkFileType.Ruby, WorkFileType.HTML, WorkFileType.EBK, WorkFileType.PDF };

		private static Parameter Fresh(string dir)
		{
			Parameter param = Parameter.GetInstance();
			param.SetDefault();
			param.FilePath = dir;
			return param;
		}

		[Fact]
		public void WriteThenRead_BringsBackEverySetting()
		{
			using (TempDir dir = new TempDir())
			{
				Parameter param = Fresh(dir.Path);
				param.AuthorIndexDir = "/data/a";
				param.WorksFileDir = "/data/w";
				param.WorkCardDir = "/data/c";
				// Angle brackets and an ampersand check that the file escapes markup characters.
				param.ContentsDir = "/contents/<a & b>";
				// Appended after the two default sites, so selected index 2 picks it.
				param.WorksFileSiteList.Add("http://127.0.0.1:1/");
				param.WorksFileSiteSelectedIndex = 2;
				param.ContentsSiteSelectedIndex = 1;
				param.WorkFileType = 4;
				param.DeleteZipFile = false;
				param.DownLoadAuthorNameFolder = false;
				param.OnLine = false;
				for (int i = 0; i < ComboTypes.Length; i++)
				{
					param.GetApp(ComboTypes[i]).Path = "/bin/viewer" + i;
					// Alternating true and false makes any shift between entries show up after
					// Read.
					param.GetApp(ComboTypes[i]).ContentsPathQuoted = (i % 2 == 1);
				}
				Assert.True(param.Write());

				// Fresh resets the settings again, so the values asserted below can come only from
				// the file.
				param = Fresh(dir.Path);
				Assert.True(param.Read());
				Assert.Equal("/data/a", param.AuthorIndexDir);
				Assert.Equal("/data/w", param.WorksFileDir);
				Assert.Equal("/data/c", param.WorkCardDir);
				Assert.Equal("/contents/<a & b>", param.ContentsDir);
				Assert.Equal(new[] { "http://www.aozora.gr.jp/", "http://mirror.aozora.gr.jp/", "http://127.0.0.1:1/" }, param.WorksFileSiteList.ToArray());
				Assert.Equal("http://127.0.0.1:1/", param.WorksFileSite);
				Assert.Equal(1, param.ContentsSiteSelectedIndex);
				Assert.Single(param.AuthorIndexSiteList);
				Assert.Equal(4, param.WorkFileType);
				Assert.False(param.DeleteZipFile);
				Assert.False(param.DownLoadAuthorNameFolder);
				// Never changed, so it keeps its default true.
				Assert.True(param.DownLoadWorkNameFile);
				Assert.False(param.OnLine);
				for (int i = 0; i < ComboTypes.Length; i++)
				{
					// The combo index and the format name the same entry.
					Assert.Same(param.GetApp(i), param.GetApp(ComboTypes[i]));
					Assert.Equal("/bin/viewer" + i, param.GetApp(ComboTypes[i]).Path);
					Assert.Equal(i % 2 == 1, param.GetApp(ComboTypes[i]).ContentsPathQuoted);
				}
			}
		}

		[Fact]
		public void ReadOfAMissingFile_LeavesDefaultsTheFormCanShow()
		{
			using (TempDir dir = new TempDir())
			{
				Parameter param = Fresh(dir.Path);
				Assert.False(param.Read());
				// The form falls back to the defaults, as PocketSkyView_Load does.
				param.SetDefault();
				Assert.Equal(1, param.WorkFileType);
				Assert.InRange(param.WorkFileType, 0, 5);
				Assert.Equal("http://www.aozora.gr.jp/", param.WorksFileSite);
				Assert.Equal(string.Empty, param.GetApp(WorkFileType.Ruby).Path);
				// Select names no format with an application, so GetApp throws.
				Assert.Throws<System.NotSupportedException>(() => param.GetApp(WorkFileType.Select));
			}
		}

		[Fact]
		public void Read_FallsBackOnNumbersThatDoNotParse()
		{
			using (TempDir dir = new TempDir())
			{
				Parameter param = Fresh(dir.Path);
				File.WriteAllText(Path.Combine(dir.Path, param.FileName),
					"<Parameters><WorksFileSite>http://127.0.0.1:1/</WorksFileSite>"
					+ "<WorksFileSiteSelectedIndex>x</WorksFileSiteSelectedIndex>"
					+ "<WorkFileType>ruby</WorkFileType>"
					+ "<AuthorListDisplayTimerInterval>-</AuthorListDisplayTimerInterval>"
					+ "<DeleteZipFile>true</DeleteZipFile></Parameters>");
				// Set before Read so the asserts show bad numbers are replaced, not kept: "x"
				// gives index 0, "ruby" gives type 0, "-" gives interval 100.
				param.WorksFileSiteSelectedIndex = 3;
				param.AuthorListDisplayTimerInterval = 7;
				Assert.True(param.Read());
				Assert.Equal(0, param.WorksFileSiteSelectedIndex);
				Assert.Equal("http://127.0.0.1:1/", param.WorksFileSite);
				Assert.Equal(0, param.WorkFileType);
				Assert.Equal(100, param.AuthorListDisplayTimerInterval);
				// The text "true" reads as false; the form tests find booleans stored as 1 and 0.
				Assert.False(param.DeleteZipFile);
			}
		}
	}
}
