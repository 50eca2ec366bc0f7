/*
 * Checks the archiver's path helpers and the unpacking of a downloaded text zip. DownloadedText
 * builds a work and writes the given bytes at the path its TextFile computes under a temp contents
 * folder. ZipOf supplies those bytes as a one-entry Shift_JIS zip. Extract must unpack beside the
 * download, into a folder under the author's name named after either the work name and ID or the
 * zip's own base name, and must refuse bytes that are no zip.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using SybeVo.PocketSkyView;
using Xunit;

namespace PocketSkyView.Tests
{
	public class ArchiverTests
	{
		[Fact]
		public void ToValidFileName_DropsTrailingSeparatorAndQuotesBlanks()
		{
			Assert.Equal(@"\Temp\a.zip", Archiver.ToValidFileName(@"\Temp\a.zip\"));
			Assert.Equal("\"/My Files/a.zip\"", Archiver.ToValidFileName("/My Files/a.zip"));
		}

		[Fact]
		public void ToValidDirName_EndsWithDeviceSeparatorInsideTheQuotes()
		{
			Assert.Equal(@"/tmp/x\", Archiver.ToValidDirName("/tmp/x"));
			Assert.Equal(@"/tmp/x\", Archiver.ToValidDirName(@"/tmp/x\"));
			// A blank forces the quotes, and the trailing backslash goes before the closing quote.
			Assert.Equal("\"/My Dir\\\"", Archiver.ToValidDirName("/My Dir"));
		}

		private static TextFile DownloadedText(string contents, bool workNameFile, byte[] data)
		{
			Author author = new Author();
			author.Name = "青木 春彦";
			Work work = new Work(author, 5001, "夏の歌", "新字新仮名", "../cards/001001/card5001.html");
			TextFile file = new TextFile(work, "./files/5001_txt.zip");
			work.Param.ContentsDir = contents;
			file.DownLoadAuthorNameFolder = true;
			file.DownLoadWorkNameFile = workNameFile;
			// ContentsDir and both download flags are set before FullPath is read here, and the
			// folder must exist before WriteAllBytes.
			Directory.CreateDirectory(Path.GetDirectoryName(file.FullPath));
			File.WriteAllBytes(file.FullPath, data);
			return file;
		}

		private static byte[] ZipOf(string name, string text)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				// leaveOpen true keeps ms usable after the archive closes, and the archive must be
				// disposed before ToArray so its directory is written into ms.
				using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
				using (StreamWriter w = new StreamWriter(zip.CreateEntry(name).Open(), Encoding.GetEncoding("shift_jis")))
				{
					w.Write(text);
				}
				return ms.ToArray();
			}
		}

		[Theory]
		[InlineData(true, "夏の歌-5001.txt")]
		[InlineData(false, "natsu.txt")]
		public void Extract_UnpacksTheDownloadedZipBesideIt(bool workNameFile, string expected)
		{
			using (TempDir dir = new TempDir())
			{
				TextFile file = DownloadedText(dir.Path, workNameFile, ZipOf("natsu.txt", "白い雲"));
				Assert.True(file.IsZipped());
				Assert.True(file.Extract());
				string text = file.GetExtractedFileName();
				// workNameFile true gives "夏の歌-5001/夏の歌-5001.txt"; false keeps the entry name
				// "natsu.txt" in a folder "5001_txt" named after the zip.
				Assert.Equal(Path.Combine(dir.Path, "青木 春彦", workNameFile ? "夏の歌-5001" : "5001_txt", expected), text);
				Assert.Equal("白い雲", File.ReadAllText(text, Encoding.GetEncoding("shift_jis")));
				Assert.True(file.ExistsDir());
			}
		}

		[Fact]
		public void Extract_FailsOnAFileThatIsNoZip()
		{
			using (TempDir dir = new TempDir())
			{
				// HTML bytes in place of a zip: Extract returns false and leaves no folder.
				TextFile file = DownloadedText(dir.Path, true, Encoding.ASCII.GetBytes("<html>404</html>"));
				Assert.False(file.Extract());
				Assert.False(file.ExistsDir());
			}
		}
	}
}
