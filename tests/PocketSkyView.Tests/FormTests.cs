using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SybeVo.PocketSkyView;
using Xunit;

namespace PocketSkyView.Tests
{
	public class FolderBrowser : SybeVo.Windows.Forms.FolderBrowserDialog
	{
		public string Choose(params string[] names)
		{
			InternalRootLabel = DefaultDeviceName;
			TreeNode node = FolderList.Nodes.Add(DefaultDeviceName);
			foreach (string name in names)
			{
				node = node.Nodes.Add(name);
			}
			return PathReplace(node);
		}

		public string OpenOn(string path)
		{
			SelectedPath = path;
			typeof(SybeVo.Windows.Forms.FolderBrowserDialog).GetMethod("Form_Activated", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(this, new object[] { this, System.EventArgs.Empty });
			return PathReplace(FolderList.SelectedNode);
		}

		public void Delete()
		{
			MenuDelete_Click(this, System.EventArgs.Empty);
		}
	}

	public class KeyMenu : SybeVo.Windows.Forms.ContextMenuSP
	{
		public void Press(Keys key)
		{
			OnKeyDown(new KeyEventArgs(key));
		}
	}

	/// <summary>The main form as Main starts it; needs a display (the README runs the tests under Xvfb).</summary>
	public class FormTests : IClassFixture<SiteFixture>
	{
		private readonly SiteFixture site;

		public FormTests(SiteFixture site)
		{
			this.site = site;
		}

		private static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static object Call(object form, string name, params object[] args)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args.Length == 0 ? null : args);
		}

		/// <summary>Runs act while every modal form it opens (a message box) is answered with answer.</summary>
		private static void Answering(DialogResult answer, System.Action act)
		{
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
					{
						if (open.Modal)
						{
							open.DialogResult = answer;
						}
					}
				};
				timer.Start();
				act();
			}
		}

		/// <summary>Lets the form's messages and timers run until done holds, for two seconds at most.</summary>
		private static void PumpUntil(System.Func<bool> done)
		{
			for (int i = 0; i < 100 && !done(); i++)
			{
				System.Threading.Thread.Sleep(20);
				Application.DoEvents();
			}
		}

		[Fact]
		public void FolderBrowser_GivesTheChosenFolderAsAPlainPath()
		{
			using (FolderBrowser browser = new FolderBrowser())
			{
				Assert.Equal("/tmp/a b", browser.Choose("tmp", "a b"));
			}
			using (TempDir dir = new TempDir())
			using (FolderBrowser browser = new FolderBrowser())
			{
				Directory.CreateDirectory(Path.Combine(dir.Path, "a b"));
				Assert.Equal(Path.Combine(dir.Path, "a b"), browser.OpenOn(Path.Combine(dir.Path, "a b")));
			}
			using (FolderBrowser browser = new FolderBrowser())
			{
				// A folder that is gone opens the browser on the device root.
				Assert.Equal("/", browser.OpenOn("/nonexistent/folder"));
			}
			using (TempDir dir = new TempDir())
			using (FolderBrowser browser = new FolderBrowser { SelectedPathAsRoot = true, AlternativeRootLabel = "Here" })
			{
				// The chosen folder is the tree's root and starts selected; Delete leaves the root.
				Assert.Equal(dir.Path, browser.OpenOn(dir.Path));
				Answering(DialogResult.Yes, browser.Delete);
				Assert.True(Directory.Exists(dir.Path));
			}
		}

		[Fact]
		public void SaveDialog_ListsAFileMadeWhileItIsOpen()
		{
			string current = Directory.GetCurrentDirectory();
			using (TempDir dir = new TempDir())
			{
				// The dialog's watcher has no path of its own, so it watches the current folder.
				Directory.SetCurrentDirectory(dir.Path);
				try
				{
					using (SybeVo.Windows.Forms.SaveFileDialog dialog = SybeVo.Windows.Forms.FileDialogFactory.MakeSaveFileDialog())
					{
						dialog.InitialDirectory = dir.Path;
						dialog.InitialDirectoryAsRoot = true;
						dialog.Show();
						Call(dialog, "Form_Activated", dialog, System.EventArgs.Empty);
						ListView list = Field<ListView>(dialog, "FolderList");
						// Refreshes closer than 500 ms to the last one are dropped.
						System.Threading.Thread.Sleep(600);
						File.WriteAllText(Path.Combine(dir.Path, "made.txt"), "");
						PumpUntil(() => list.Items.Cast<ListViewItem>().Any(item => item.Text == "made.txt"));
						Assert.Contains("made.txt", list.Items.Cast<ListViewItem>().Select(item => item.Text));

						// At the root there is no up-folder row, so the file is the first row.
						list.Items[0].Selected = true;
						Answering(DialogResult.Yes, () => Call(dialog, "MenuDelete_Click", dialog, System.EventArgs.Empty));
						Assert.False(File.Exists(Path.Combine(dir.Path, "made.txt")));

						// A close refused for want of a name keeps the dialog open; activating and closing again still work.
						System.ComponentModel.CancelEventArgs close = new System.ComponentModel.CancelEventArgs();
						Call(dialog, "Form_Closing", dialog, close);
						Assert.True(close.Cancel);
						Call(dialog, "Form_Activated", dialog, System.EventArgs.Empty);
						Call(dialog, "Form_Closing", dialog, new System.ComponentModel.CancelEventArgs());
					}
				}
				finally
				{
					Directory.SetCurrentDirectory(current);
				}
			}
		}

		[Fact]
		public void ContextMenuSP_OpensInsideItsParentAndClicksTheChosenItem()
		{
			using (Form form = new Form())
			using (KeyMenu menu = new KeyMenu())
			{
				string clicked = null;
				foreach (string text in new[] { "開く", "削除", "受信" })
				{
					SybeVo.Windows.Forms.ContextMenuItem item = new SybeVo.Windows.Forms.ContextMenuItem();
					item.Text = text;
					item.Click += delegate { clicked = item.Text; };
					menu.MenuItems.Add(item);
				}
				form.Show();
				// Asked to open where no row fits, below the form's bottom edge, it opens at the top.
				menu.Show(form, new System.Drawing.Point(0, form.Height));
				Assert.Equal(0, menu.Top);
				Assert.True(menu.Height > 0);
				menu.Press(Keys.Down);
				menu.Press(Keys.Return);
				Assert.Equal("削除", clicked);
			}
		}

		[Fact]
		public void Start_OpensTheListPageWithTheSitesAuthorsAndSettings()
		{
			using (TempDir dir = new TempDir())
			{
				Parameter param = Parameter.GetInstance();
				param.SetDefault();
				string settings = Path.Combine(param.FilePath, param.FileName);
				param.AuthorIndexSiteList[0] = site.Site + "index_pages/person_all.html";
				param.WorksFileSiteList[0] = site.Site;
				param.AuthorIndexDir = param.WorksFileDir = param.WorkCardDir = dir.Path;
				Assert.True(param.Write());
				param.SetDefault();
				try
				{
					using (SybeVo.PocketSkyView.PocketSkyView form = new SybeVo.PocketSkyView.PocketSkyView())
					{
						form.Show();
						Application.DoEvents();
						// What the first activation runs.
						Call(form, "FormIntialize");
						Assert.True(Field<Panel>(form, "Panel_List").Enabled);
						Assert.NotNull(Field<PictureBox>(form, "pictureBox1").Image);
						Assert.Equal(1, Field<ComboBox>(form, "WorkFileType").SelectedIndex);
						Assert.True(File.Exists(Path.Combine(dir.Path, "authorindex.xml")));
						ListView authors = Field<ListView>(form, "AuthorList");
						// The author list is filled by its display timer once the kana row settles.
						PumpUntil(() => authors.Items.Count > 0);
						Assert.Equal(new[] { "青木 春彦", "石川夏子" }, new[] { authors.Items[0].Text, authors.Items[1].Text });
						Assert.StartsWith("Ver. ", Field<Label>(form, "About_ThisVersion").Text);

						// 受信 in the author menu lists the first 20 works of the chosen author.
						Call(form, "ActionAuthor_GetWorksFile");
						ListView works = Field<ListView>(form, "WorkList");
						Assert.Equal(20, works.Items.Count);

						// File > online/offline flips the state and saves it.
						MenuItem online = Field<MenuItem>(form, "Menu_Online");
						Call(form, "Menu_Online_Click", online, System.EventArgs.Empty);
						Assert.False(online.Checked);
						Assert.Contains("<OnLine>0</OnLine>", File.ReadAllText(settings));

						// Offline, 受信 keeps the cached works and lists them all.
						Call(form, "ActionAuthor_GetWorksFile");
						Assert.True(File.Exists(Path.Combine(dir.Path, "person1001.xml")));
						Assert.Equal(23, works.Items.Count);

						// An HTML index that cannot be kept as XML is still read, once.
						File.Delete(Path.Combine(dir.Path, "authorindex.xml"));
						Directory.CreateDirectory(Path.Combine(dir.Path, "authorindex.xml"));
						Assert.True(HTTPAgent.GetInstance().Get(site.Site + "index_pages/person_all.html", Path.Combine(dir.Path, "person_all.html"), true));
						Assert.True((bool)Call(form, "GetAuthorList", false));
						Assert.True(File.Exists(Path.Combine(dir.Path, "person_all.html")));

						// Document settings: unticking and re-ticking the application keeps the path the box shows.
						param.GetApp(2).Path = "/some/folder/viewer.exe";
						Field<ComboBox>(form, "WorkFileType").SelectedIndex = 2;
						CheckBox check = Field<CheckBox>(form, "ApplicatonSelect_Check");
						check.Checked = false;
						Call(form, "ApplicatonSelect_Check_Click", check, System.EventArgs.Empty);
						check.Checked = true;
						Call(form, "ApplicatonSelect_Check_Click", check, System.EventArgs.Empty);
						Assert.Contains("<Path>/some/folder/viewer.exe</Path>", File.ReadAllText(settings));

						// File > 設定の初期化, answered Yes, saves the defaults and lists each site once.
						Answering(DialogResult.Yes, () => Call(form, "LoadDefault_Click", null, System.EventArgs.Empty));
						Assert.Contains("<OnLine>1</OnLine>", File.ReadAllText(settings));
						Assert.Equal(2, Field<ComboBox>(form, "TargetURLSelector").Items.Count);
						Assert.Single(Field<ComboBox>(form, "AuthorIndexURL").Items);
					}
				}
				finally
				{
					File.Delete(settings);
				}
			}
		}
	}
}
