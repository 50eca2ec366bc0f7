/*
 * Runs download and parsing against a local HTTP server. SiteFixture serves the stubs/site folder
 * with python3's http.server on a free loopback port, and the class shares that one server; each
 * test gets a new SiteTests, whose constructor resets Parameter, points every site list at the
 * server and every data folder at its own temp folder. Most tests Get a page, Import it with an
 * Aozora parser, Export it through a SybeVo XML parser, then Import the XML into a fresh object
 * and compare. The last three use raw sockets for a 404, a body cut short and a closed port.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SybeVo.PocketSkyView;
using Xunit;

namespace PocketSkyView.Tests
{
	/// <summary>Serves the site stand-in (stubs/site) on 127.0.0.1, as the start command does.</summary>
	public sealed class SiteFixture : IDisposable
	{
		/// <summary>
		/// Base URL with a trailing slash, so page paths are appended directly.
		/// </summary>
		public readonly string Site;
		private readonly System.Diagnostics.Process server;

		public SiteFixture()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the test output folder to the first ancestor that holds stubs/site.
			while (!Directory.Exists(Path.Combine(root, "stubs", "site")))
			{
				root = Path.GetDirectoryName(root);
			}
			// Port 0 lets the system choose a free port; the probe is stopped so the server can
			// bind it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			// Output and errors are redirected so the server's request log stays out of the test
			// console.
			server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("python3",
				"-m http.server " + port + " --bind 127.0.0.1 --directory \"" + Path.Combine(root, "stubs", "site") + "\"")
				{ UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
			Site = "http://127.0.0.1:" + port + "/";
			// Up to 100 tries 100 ms apart, about ten seconds, until a connection succeeds; if
			// none does, the constructor returns anyway and requests later fail.
			for (int i = 0; i < 100; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", port).Close();
					return;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
		}

		public void Dispose()
		{
			// WaitForExit after Kill lets the port go before the next class starts its own server.
			server.Kill();
			server.WaitForExit();
		}
	}

	public class SiteTests : IClassFixture<SiteFixture>, IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance per test, so each test has its own folder, deleted in
		/// Dispose.
		/// </summary>
		private readonly TempDir dir = new TempDir();
		private readonly Library lib = new Library();

		public SiteTests(SiteFixture site)
		{
			Parameter param = Parameter.GetInstance();
			param.SetDefault();
			param.AuthorIndexSiteList[0] = site.Site + "index_pages/person_all.html";
			param.WorksFileSiteList[0] = site.Site;
			param.WorkCardSiteList[0] = site.Site;
			param.ContentsSiteList[0] = site.Site;
			// All three share one folder, so creating WorkCardDir makes Data for all of them.
			param.AuthorIndexDir = param.WorksFileDir = param.WorkCardDir = Path.Combine(dir.Path, "Data");
			param.ContentsDir = Path.Combine(dir.Path, "Contents");
			Directory.CreateDirectory(param.WorkCardDir);
		}

		public void Dispose()
		{
			dir.Dispose();
		}

		private static Author Author(int id, string name)
		{
			Author author = new Author();
			author.ID = id;
			author.Name = name;
			return author;
		}

		private static Work Card(int authorId, int id, bool get)
		{
			// For author 1001 and work 5001 the card path is "../cards/001001/card5001.html".
			Work work = new Work(Author(authorId, "青木 春彦"), id, "夏の歌 第1番", "新字新仮名", string.Format("../cards/{0:d6}/card{1}.html", authorId, id));
			work.Param.WorkCardConverter = Converter_AozoraHTMLWorkCard.GetInstance();
			work.Exec = Parser_AozoraWorkCard.GetInstance();
			// true downloads and parses the card; false leaves a bare work for an XML Import or a
			// failing Get.
			if (get)
			{
				Assert.True(work.Get(true));
				Assert.True(work.Import());
			}
			return work;
		}

		[Fact]
		public void AuthorIndex_IsDownloadedParsedIntoKanaRowsAndKept()
		{
			lib.Param.AuthorIndexFileName = "person_all.html";
			lib.Exec = Parser_AozoraAuthorIndex.GetInstance();
			Assert.True(lib.Get(true));
			Assert.True(lib.Import());
			// The site's index fills 11 kana rows: row 0 has two authors, row 1 none, row 2 starts
			// with 1003.
			Assert.Equal(11, lib.Authors.BaseCount);
			Assert.Equal(new[] { "青木 春彦", "石川夏子" }, lib.Authors[0].ConvertAll(a => a.Name).ToArray());
			Assert.Equal(new[] { 1001, 1002 }, lib.Authors[0].ConvertAll(a => a.ID).ToArray());
			Assert.Empty(lib.Authors[1]);
			Assert.Equal(1003, lib.Authors[2][0].ID);

			// Switching file name and parser makes Export write XML; the markup characters in a
			// name check escaping.
			lib.Param.AuthorIndexFileName = "authorindex.xml";
			lib.Exec = Parser_SybeVoAuthorIndex.GetInstance();
			lib.Authors[2][0].Name = "<&>";
			Assert.True(lib.Export());
			Library kept = new Library();
			kept.Exec = Parser_SybeVoAuthorIndex.GetInstance();
			// kept sets no file name yet finds authorindex.xml, so it sees the name set through
			// lib.Param.
			Assert.True(kept.Exists());
			Assert.True(kept.Import());
			Assert.Equal(3, kept.Count);
			for (int row = 0; row < 11; row++)
			{
				Assert.Equal(lib.Authors[row].ConvertAll(a => a.ID + a.Name), kept.Authors[row].ConvertAll(a => a.ID + a.Name));
			}
		}

		[Fact]
		public void Works_AreDownloadedParsedAndKept()
		{
			Author author = Author(1001, "青木 春彦");
			author.Param.WorksFileConverter = Converter_AozoraHTMLWorksFile.GetInstance();
			author.Exec = Parser_AozoraWorksFile.GetInstance();
			Assert.True(author.Get(true));
			Assert.True(author.Import());
			Assert.Equal(23, author.Works.Count);
			Assert.Equal("夏の歌 第1番", author.Works[0].Name);
			Assert.Equal("冬の歌 第3番　小さな序曲　", author.Works[2].Name);
			Assert.Equal("旧字旧仮名", author.Works[2].Kanazukai);
			Assert.Equal(5023, author.Works[22].ID);
			Assert.All(author.Works, w => Assert.Equal(1001, w.AuthorID));
			Author old = Author(1001, "青木 春彦");
			// The older works parser must read the same downloaded file.
			Assert.True(FileParser.Parse_AozoraWorksFile_old(author.FullPath, ref old));
			Assert.Equal("夏の歌 第1番", old.Works[0].Name);

			author.Param.WorksFileConverter = Converter_SybeVoXMLWorksFile.GetInstance();
			author.Exec = Parser_SybeVoWorksFile.GetInstance();
			author.Works[1].Name = "<秋> & 冬";
			author.Works[1].Kanazukai = "&";
			Assert.True(author.Export());
			// After switching to XML, FullPath names person1001.xml in WorksFileDir.
			Assert.Equal(Path.Combine(author.Param.WorksFileDir, "person1001.xml"), author.FullPath);
			Author kept = Author(1001, "青木 春彦");
			kept.Exec = Parser_SybeVoWorksFile.GetInstance();
			Assert.True(kept.Import());
			Assert.True(kept.ReadFinish);
			// Comparing ToWorkFilesString of each work checks names, kana usage and IDs after the
			// round trip.
			Assert.Equal(author.Works.ConvertAll(w => w.ToWorkFilesString()), kept.Works.ConvertAll(w => w.ToWorkFilesString()));
			Assert.Equal(1001, kept.Works[5].AuthorID);
		}

		[Fact]
		public void Card_IsDownloadedParsedIntoItsOfferedTypesAndKept()
		{
			Work work = Card(1001, 5001, true);
			// FilesType is a flag set of the formats the card offers; card 5002 offers only PDF.
			Assert.Equal(WorkFileType.Text | WorkFileType.Ruby | WorkFileType.HTML, work.FilesType());
			Assert.Equal("./files/5001_ruby.zip", work.GetFile(WorkFileType.Ruby).FilePath);
			Assert.Equal(WorkFileType.PDF, Card(1001, 5002, true).FilesType());

			work.Param.WorkCardConverter = Converter_SybeVoXMLWorkCard.GetInstance();
			work.Exec = Parser_SybeVoWorkCard.GetInstance();
			Assert.True(work.Export());
			Assert.Equal(Path.Combine(work.Param.WorkCardDir, "card5001.xml"), work.FullPath);
			Work kept = Card(1001, 5001, false);
			kept.Param.WorkCardConverter = Converter_SybeVoXMLWorkCard.GetInstance();
			kept.Exec = Parser_SybeVoWorkCard.GetInstance();
			Assert.True(kept.Import());
			Assert.Equal(work.FilesType(), kept.FilesType());
		}

		[Fact]
		public void Document_IsDownloadedUnderTheAuthorAndWorkNameAndDeleted()
		{
			Work work = Card(1001, 5001, true);
			work.Param.WorkFileConverter = Converter_AozoraHTMLWorkFile.GetInstance();
			work.Param.DownLoadAuthorNameFolder = true;
			work.Param.DownLoadWorkNameFile = true;
			IWorkFile file = work.GetFile(WorkFileType.Ruby);
			// With both name flags, the zip lands under the author's name as "work name-ID.zip".
			Assert.Equal(Path.Combine(work.Param.ContentsDir, "青木 春彦", "夏の歌 第1番-5001.zip"), file.FullPath);
			Assert.True(file.Get(true));
			// Once the ruby zip is downloaded, ExistsContents reports Text as well as Ruby.
			Assert.Equal(WorkFileType.Text | WorkFileType.Ruby, work.ExistsContents());
			Assert.True(file.Extract());
			Assert.True(file.Delete());
			Assert.True(file.DeleteDir());
			Assert.Equal(WorkFileType.None, work.ExistsContents());
			// Deleting the zip and its folder leaves the author folder empty.
			Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(work.Param.ContentsDir, "青木 春彦")));
		}

		[Fact]
		public void Get_OfAMissingPageFailsAndLeavesNoFile()
		{
			Work work = Card(1001, 5004, false);
			Assert.False(work.Get(true));
			// StatusCode holds the code of the last response.
			Assert.Equal(HttpStatusCode.NotFound, HTTPAgent.GetInstance().StatusCode);
			Assert.False(work.Exists());
		}

		[Fact]
		public void Get_OfADownloadCutShortFailsAndLeavesNoFile()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/card1.html";
			string path = Path.Combine(dir.Path, "card1.html");
			Thread server = new Thread(() =>
			{
				// Each connection is answered with half the announced body, then dropped.
				try
				{
					// Two accepts match the two Get calls; stopping the listener makes a waiting
					// accept throw.
					for (int i = 0; i < 2; i++)
					{
						using (TcpClient client = listener.AcceptTcpClient())
						{
							NetworkStream stream = client.GetStream();
							stream.Read(new byte[4096], 0, 4096);
							// Content-Length announces 2000 bytes but only 1000 follow before the
							// connection closes.
							byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2000\r\n\r\n" + new string('x', 1000));
							stream.Write(answer, 0, answer.Length);
						}
					}
				}
				catch (SocketException)
				{
					// The listener was stopped before a second request came.
				}
			});
			server.Start();
			try
			{
				Assert.False(HTTPAgent.GetInstance().Get(url, path, true));
				// The partial download must not be left at path.
				Assert.False(File.Exists(path));
				// Without force, Get still asks the server because no file is at path, and fails
				// again.
				Assert.False(HTTPAgent.GetInstance().Get(url, path, false));
			}
			finally
			{
				listener.Stop();
				// The join is capped at five seconds so a stuck thread cannot hang the run.
				server.Join(5000);
			}
		}

		[Fact]
		public void Get_WithoutForceKeepsTheFileWithoutAskingTheSite()
		{
			// Started and stopped at once, it leaves a port where nothing listens.
			TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/card1.html";
			closed.Stop();
			string path = Path.Combine(dir.Path, "card1.html");
			File.WriteAllText(path, "kept");
			// Without force, an existing file is enough for success and stays unchanged; with
			// force, Get must reach the closed port and fails.
			Assert.True(HTTPAgent.GetInstance().Get(url, path, false));
			Assert.Equal("kept", File.ReadAllText(path));
			Assert.False(HTTPAgent.GetInstance().Get(url, path, true));
		}
	}
}
