/*
 * Holds the program's settings in one shared instance: the converters, the local data and contents
 * folders, and the lists of download sites with the selected entry of each. It also keeps the
 * per-format viewer entries and several flags and timer intervals. The constructor fills every
 * value through SetDefault, and GetInstance hands out that same object. Write saves the values as
 * a small XML file next to the executing assembly. Read walks that file element by element and
 * overwrites each value it finds, so values missing from the file keep what they held before.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;
using System.Security;
using System.Xml;
using SybeVo.GetFolderInfo.FileDialog;

namespace SybeVo.PocketSkyView
{
  /// <summary>
  /// Callers reach the single instance through GetInstance; settings changed on it are seen by
  /// every other caller and last beyond the run only after Write.
  /// </summary>
  public class Parameter
  {
    /// <summary>
    /// Built when the class is first used; the initializer runs the private constructor, so
    /// defaults are in place before GetInstance can return it.
    /// </summary>
    private static Parameter parameter = new Parameter();

    // 各App:コンバータとコンテンツパス
    private List<App> AppPath = new List<App>();

    // 引数を与えるコンバータ
    public IWorksFileConverter WorksFileConverter;
    public IWorkCardConverter WorkCardConverter;
    public IWorkFileConverter WorkFileConverter;

    // パラメータファイル名と格納ディレクトリ
    public string FileName;
    /// <summary>
    /// Set by SetDefault to the assembly's directory; Write, Read, Delete and Exists all combine it
    /// with FileName, so changing either field moves the settings file for all four.
    /// </summary>
    public string FilePath;

    // 各更新処理毎のサイトとダウンロードした情報を格納するディレクトリ
    public List<string> AuthorIndexSiteList = new List<string>();
    public string AuthorIndexDir;
    public List<string> WorksFileSiteList = new List<string>();
    public string WorksFileDir;
    public List<string> WorkCardSiteList = new List<string>();
    public string WorkCardDir;
    public List<string> ContentsSiteList = new List<string>();
    public string ContentsDir;

    // 作家一覧ファイル名
    public string AuthorIndexFileName;
    // 更新処理毎に、処理するサイト
    public int AuthorIndexSiteSelectedIndex;
    /// <summary>
    /// Like AuthorIndexSiteSelectedIndex, each of these picks an entry from the matching site list
    /// and must stay between 0 and that list's Count minus one, or the site property for it throws.
    /// </summary>
    public int WorksFileSiteSelectedIndex;
    public int WorkCardSiteSelectedIndex;
    public int ContentsSiteSelectedIndex;

    // 処理するファイル形式
    public int WorkFileType;

    // 解凍直後にZipファイルを削除するか
    public bool DeleteZipFile;
    // 作品ファイルダウンロード時に作家名フォルダを作るか
    public bool DownLoadAuthorNameFolder;
    // 作品ファイルダウンロード時に作品名フォルダを作るか
    public bool DownLoadWorkNameFile;

    // 作品一覧をめくる際のインターバル（単位：ミリ秒）
    public int WorkListDisplayTimerInterval = 100;
    // 作者一覧をめくる際のインターバル（単位：ミリ秒）
    public int AuthorListDisplayTimerInterval = 100;

    /// <summary>
    /// Saved as 1 or 0, and read back as true only for the exact text 1.
    /// </summary>
    public bool OnLine = true;


    /// <summary>
    /// シングルトン化のため、外部からインスタンスを生成できない
    /// </summary>
    private Parameter()
    {
      // Fills every setting, so the instance is usable even when no settings file has been read.
      SetDefault();
    }

    /// <summary>
    /// シングルトンインスタンスを返す。
    /// </summary>
    /// <returns>シングルトンインスタンス</returns>
    public static Parameter GetInstance()
    {
      return parameter;
    }

    /// <summary>
    /// This maps a format to its viewer entry, in the order of the document-type combo: Text 0,
    /// Ruby 1, HTML 2, EBK 3, PDF 4. Any other value, None included, throws NotSupportedException.
    /// </summary>
    public App GetApp(WorkFileType type)
    {
      // The enum is written with its full namespace because inside this class the bare name
      // WorkFileType resolves to the int field.
      switch (type)
      {
        case SybeVo.PocketSkyView.WorkFileType.Text: return AppPath[0];
        case SybeVo.PocketSkyView.WorkFileType.Ruby: return AppPath[1];
        case SybeVo.PocketSkyView.WorkFileType.HTML: return AppPath[2];
        case SybeVo.PocketSkyView.WorkFileType.EBK: return AppPath[3];
        case SybeVo.PocketSkyView.WorkFileType.PDF: return AppPath[4];
        default: throw new NotSupportedException("Invalid WorkFileType");
      }
    }

    /// <summary>
    /// Uses the same order as the WorkFileType overload, 0 through 4; any other index makes the
    /// list indexer throw ArgumentOutOfRangeException.
    /// </summary>
    public App GetApp(int index)
    {
      return AppPath[index];
    }

    public string AuthorIndexSite
    {
      // Throws ArgumentOutOfRangeException when the selected index is outside the list, for
      // example an index of 1 read from a file that listed only one site.
      get { return AuthorIndexSiteList[AuthorIndexSiteSelectedIndex]; }
    }
    /// <summary>
    /// Returns the same string as AuthorIndexSite, the selected entry of AuthorIndexSiteList.
    /// </summary>
    public string AuthorIndexURL()
    {
      return AuthorIndexSite;
    }
    public string AuthorIndexFullPath()
    {
      // With the defaults this is the Personal folder followed by PocketSkyView, Data and
      // authorindex.xml.
      return Path.Combine(AuthorIndexDir, AuthorIndexFileName);
    }
    public string WorksFileSite
    {
      // Same rule as AuthorIndexSite: the selected index must lie inside WorksFileSiteList.
      get { return WorksFileSiteList[WorksFileSiteSelectedIndex]; }
    }
    public string WorkCardSite
    {
      // Same rule as AuthorIndexSite: the selected index must lie inside WorkCardSiteList.
      get { return WorkCardSiteList[WorkCardSiteSelectedIndex]; }
    }
    public string ContentsSite
    {
      // Same rule as AuthorIndexSite: the selected index must lie inside ContentsSiteList.
      get { return ContentsSiteList[ContentsSiteSelectedIndex]; }
    }




    /**
     * 設定値を初期化する。
     * @param なし
     * @return なし
     */
    public void SetDefault()
    {
      // 各ファイル変換アプリケーションを使用して作家一覧表、作品ファイル、変換済みある場合
      // 作品コンテンツを生成する。
      // このアプリケーションは、アプリケーションとコンテンツ生成時のコンバータの対応を管理する。
      WorksFileConverter = Converter_AozoraHTMLWorksFile.GetInstance();
      WorkCardConverter = Converter_AozoraHTMLWorkCard.GetInstance();
      WorkFileConverter = Converter_AozoraHTMLWorkFile.GetInstance();

      // 作家一覧を格納するディレクトリ
      AuthorIndexDir = Path.Combine(
        SHFolderInfo.GetSpecialFolderPath(SHFolderInfo.SpecialFolderType.Personal), 
        Path.Combine("PocketSkyView", "Data"));
      // ファイル一覧を格納するディレクトリ
      WorksFileDir = Path.Combine(
        SHFolderInfo.GetSpecialFolderPath(SHFolderInfo.SpecialFolderType.Personal), 
        Path.Combine("PocketSkyView", "Data"));
      // カード情報を格納するディレクトリ
      WorkCardDir = Path.Combine(
        SHFolderInfo.GetSpecialFolderPath(SHFolderInfo.SpecialFolderType.Personal), 
        Path.Combine("PocketSkyView", "Data"));
      // コンテンツを格納するディレクトリ
      ContentsDir = Path.Combine(
        SHFolderInfo.GetSpecialFolderPath(SHFolderInfo.SpecialFolderType.Personal), 
        Path.Combine("PocketSkyView", "Contents"));

      // パラメータファイルは、実行ディレクトリにあるものとする
      FileName = "PocketSkyView.xml";
      // CodeBase is a file URI, so it goes through Uri.LocalPath to become a local path before its
      // directory is taken; the settings file is therefore looked for beside the executing
      // assembly.
      FilePath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

      // 作家一覧ファイル名
      AuthorIndexFileName = "authorindex.xml";

      // 作家一覧ファイルを取得するサイト
      AuthorIndexSiteList.Clear();
      AuthorIndexSiteList.Add("http://www.aozora.gr.jp/index_pages/person_all.html");
      // Capacity is set after the Adds and equals the count, which trims spare storage; a capacity
      // below Count throws ArgumentOutOfRangeException, so this line must stay after the Adds.
      AuthorIndexSiteList.Capacity = 1;
      // Each selected index is reset together with its list, so index 0 always points at the first
      // site just added.
      AuthorIndexSiteSelectedIndex = 0;

      // 作品ファイルを取得するサイト
      WorksFileSiteList.Clear();
      WorksFileSiteList.Add("http://www.aozora.gr.jp/");
      WorksFileSiteList.Add("http://mirror.aozora.gr.jp/");
      WorksFileSiteList.Capacity = 2;
      WorksFileSiteSelectedIndex = 0;

      // カード情報ファイルを取得するサイト
      WorkCardSiteList.Clear();
      WorkCardSiteList.Add("http://www.aozora.gr.jp/");
      WorkCardSiteList.Add("http://mirror.aozora.gr.jp/");
      WorkCardSiteList.Capacity = 2;
      WorkCardSiteSelectedIndex = 0;

      // コンテンツを取得するサイト
      ContentsSiteList.Clear();
      ContentsSiteList.Add("http://www.aozora.gr.jp/");
      ContentsSiteList.Add("http://mirror.aozora.gr.jp/");
      ContentsSiteList.Capacity = 2;
      ContentsSiteSelectedIndex = 0;

      // ファイル形式設定 : 文書タイプのコンボの項目 1 (ルビ付きテキスト)
      WorkFileType = 1;

      // Zipファイルを削除するか
      DeleteZipFile = true;
      // 作家名フォルダを作るか
      DownLoadAuthorNameFolder = true;
      // 作品名フォルダを作るか
      DownLoadWorkNameFile = true;

      // アプリケーション毎の設定
      // 各ファイル変換アプリの用意（インスタンス化）とタイプ指定
      AppPath.Clear();
      // One entry per format, in the order GetApp maps them: Text, Ruby, HTML, EBK and PDF.
      AppPath.Add(new App());
      AppPath.Add(new App());
      AppPath.Add(new App());
      AppPath.Add(new App());
      AppPath.Add(new App());
      // Five entries match the five cases of GetApp; with fewer, GetApp would throw
      // ArgumentOutOfRangeException for the later formats.
      AppPath.Capacity = 5;

      // Repeats the field initializers so that calling SetDefault again also restores the
      // intervals.
      WorkListDisplayTimerInterval = 100;
      AuthorListDisplayTimerInterval = 100;

      OnLine = true;
    }

    #region 設定ファイル操作
    /// <summary>
    /// 設定ファイルにパラメータを書き込む。
    /// </summary>
    /// <returns>成功 : True</returns>
    public bool Write()
		{
			// Any exception while opening or writing, such as a missing folder or denied access,
			// is caught and reported as false.
			try
			{
        string filePath = Path.Combine(FilePath, FileName);
				// The second argument false replaces an existing file rather than appending;
				// Encoding.UTF8 matches the encoding named in the declaration written next.
				using (StreamWriter file = new StreamWriter(filePath, false, Encoding.UTF8))
				{
          file.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
          file.WriteLine("<Parameters>");
          // Text values are escaped, so a directory, site or path containing '<' or '&' reads back
          // as it was written.
          file.WriteLine("\t<AuthorIndexDir>" + SecurityElement.Escape(AuthorIndexDir) + "</AuthorIndexDir>");
          file.WriteLine("\t<WorksFileDir>" + SecurityElement.Escape(WorksFileDir) + "</WorksFileDir>");
          file.WriteLine("\t<WorkCardDir>" + SecurityElement.Escape(WorkCardDir) + "</WorkCardDir>");
          file.WriteLine("\t<ContentsDir>" + SecurityElement.Escape(ContentsDir) + "</ContentsDir>");

          file.WriteLine("\t<AuthorIndexSiteList>");
          int index;
          // Each site becomes its own child element in list order, which is the order in which
          // Read appends them back.
          for (index = 0; index < AuthorIndexSiteList.Count; index++)
          {
            file.WriteLine("\t\t<AuthorIndexSite>" + SecurityElement.Escape(AuthorIndexSiteList[index]) + "</AuthorIndexSite>");
          }
          file.WriteLine("\t</AuthorIndexSiteList>");
          // The selected index is written after its list; Read only stores the number, so the
          // order of the two elements does not matter to it.
          file.WriteLine("\t<AuthorIndexSiteSelectedIndex>" + AuthorIndexSiteSelectedIndex.ToString() + "</AuthorIndexSiteSelectedIndex>");

          file.WriteLine("\t<WorksFileSiteList>");
          for (index = 0; index < WorksFileSiteList.Count; index++)
          {
            file.WriteLine("\t\t<WorksFileSite>" + SecurityElement.Escape(WorksFileSiteList[index]) + "</WorksFileSite>");
          }
          file.WriteLine("\t</WorksFileSiteList>");
          file.WriteLine("\t<WorksFileSiteSelectedIndex>" + WorksFileSiteSelectedIndex.ToString() + "</WorksFileSiteSelectedIndex>");

          file.WriteLine("\t<WorkCardSiteList>");
          for (index = 0; index < WorkCardSiteList.Count; index++)
          {
            file.WriteLine("\t\t<WorkCardSite>" + SecurityElement.Escape(WorkCardSiteList[index]) + "</WorkCardSite>");
          }
          file.WriteLine("\t</WorkCardSiteList>");
          file.WriteLine("\t<WorkCardSiteSelectedIndex>" + WorkCardSiteSelectedIndex.ToString() + "</WorkCardSiteSelectedIndex>");

          file.WriteLine("\t<ContentsSiteList>");
          for (index = 0; index < ContentsSiteList.Count; index++)
          {
            file.WriteLine("\t\t<ContentsSite>" + SecurityElement.Escape(ContentsSiteList[index]) + "</ContentsSite>");
          }
          file.WriteLine("\t</ContentsSiteList>");
          file.WriteLine("\t<ContentsSiteSelectedIndex>" + ContentsSiteSelectedIndex.ToString() + "</ContentsSiteSelectedIndex>");

          // Written as the raw int; Read parses it back with Convert.ToInt32.
          file.WriteLine("\t<WorkFileType>" + WorkFileType.ToString() + "</WorkFileType>");

          // Flags are stored as 1 or 0 to match Read, which treats only the exact text 1 as true.
          file.WriteLine("\t<DeleteZipFile>" + (DeleteZipFile ? "1" : "0") + "</DeleteZipFile>");
          file.WriteLine("\t<DownLoadAuthorNameFolder>" + (DownLoadAuthorNameFolder ? "1" : "0") + "</DownLoadAuthorNameFolder>");
          file.WriteLine("\t<DownLoadWorkNameFile>" + (DownLoadWorkNameFile ? "1" : "0") + "</DownLoadWorkNameFile>");
          file.WriteLine("\t<Applications>");
          // The type attribute values here must match the strings Read compares against, or Path
          // and ContentsPathQuoted land on the wrong entry.
          file.WriteLine("\t\t<Application type=\"Text\">");
          file.WriteLine("\t\t\t<Path>" + SecurityElement.Escape(GetApp(SybeVo.PocketSkyView.WorkFileType.Text).Path) + "</Path>");
          file.WriteLine("\t\t\t<ContentsPathQuoted>" + (GetApp(SybeVo.PocketSkyView.WorkFileType.Text).ContentsPathQuoted ? "1" : "0") + "</ContentsPathQuoted>");
          file.WriteLine("\t\t</Application>");
          file.WriteLine("\t\t<Application type=\"Ruby\">");
          file.WriteLine("\t\t\t<Path>" + SecurityElement.Escape(GetApp(SybeVo.PocketSkyView.WorkFileType.Ruby).Path) + "</Path>");
          file.WriteLine("\t\t\t<ContentsPathQuoted>" + (GetApp(SybeVo.PocketSkyView.WorkFileType.Ruby).ContentsPathQuoted ? "1" : "0") + "</ContentsPathQuoted>");
          file.WriteLine("\t\t</Application>");
          file.WriteLine("\t\t<Application type=\"HTML\">");
          file.WriteLine("\t\t\t<Path>" + SecurityElement.Escape(GetApp(SybeVo.PocketSkyView.WorkFileType.HTML).Path) + "</Path>");
          file.WriteLine("\t\t\t<ContentsPathQuoted>" + (GetApp(SybeVo.PocketSkyView.WorkFileType.HTML).ContentsPathQuoted ? "1" : "0") + "</ContentsPathQuoted>");
          file.WriteLine("\t\t</Application>");
          file.WriteLine("\t\t<Application type=\"EBK\">");
          file.WriteLine("\t\t\t<Path>" + SecurityElement.Escape(GetApp(SybeVo.PocketSkyView.WorkFileType.EBK).Path) + "</Path>");
          file.WriteLine("\t\t\t<ContentsPathQuoted>" + (GetApp(SybeVo.PocketSkyView.WorkFileType.EBK).ContentsPathQuoted ? "1" : "0") + "</ContentsPathQuoted>");
          file.WriteLine("\t\t</Application>");
          file.WriteLine("\t\t<Application type=\"PDF\">");
          file.WriteLine("\t\t\t<Path>" + SecurityElement.Escape(GetApp(SybeVo.PocketSkyView.WorkFileType.PDF).Path) + "</Path>");
          file.WriteLine("\t\t\t<ContentsPathQuoted>" + (GetApp(SybeVo.PocketSkyView.WorkFileType.PDF).ContentsPathQuoted ? "1" : "0") + "</ContentsPathQuoted>");
          file.WriteLine("\t\t</Application>");
          file.WriteLine("\t</Applications>");

          // Intervals are in milliseconds and are read back with a fallback of 100 on bad text.
          file.WriteLine("\t<AuthorListDisplayTimerInterval>" + AuthorListDisplayTimerInterval.ToString() + "</AuthorListDisplayTimerInterval>");
          file.WriteLine("\t<WorkListDisplayTimerInterval>" + WorkListDisplayTimerInterval.ToString() + "</WorkListDisplayTimerInterval>");
          file.WriteLine("\t<OnLine>" + (OnLine ? "1" : "0") + "</OnLine>");

          file.WriteLine("</Parameters>");
        }
			}
			catch
			{
				return false;
			}
			return true;
		}

    /// <summary>
    /// 設定ファイルからパラメータを読み込む。
    /// </summary>
    /// <returns>成功 : True</returns>
    public bool Read()
    {
      // The lists are emptied first because each site element read below is appended; if creating
      // the reader fails, the method returns false with the lists still empty.
      AuthorIndexSiteList.Clear();
      WorksFileSiteList.Clear();
      WorkCardSiteList.Clear();
      ContentsSiteList.Clear();
      XmlReader reader;
      try
      {
        string filePath = Path.Combine(FilePath, FileName);
        reader = new XmlTextReader(filePath);
      }
      catch
      {
        // A failure creating the reader returns false before any setting has been touched apart
        // from the cleared lists.
        return false;
      }
      // Tracks which viewer entry the following Path and ContentsPathQuoted elements belong to; it
      // starts as None, which GetApp rejects.
      WorkFileType workFileType = SybeVo.PocketSkyView.WorkFileType.None;
      try
      {
        // Elements are matched by local name wherever they sit in the tree, so nesting is not
        // checked; an unrecognized element is skipped, and any setting whose element is absent
        // keeps its current value.
        while (reader.Read())
        {
          if (reader.NodeType.Equals(XmlNodeType.Element))
          {
            if (reader.LocalName.Equals("AuthorIndexDir"))
            {
              // ReadString returns the text inside the element, so an empty element sets an empty
              // string.
              AuthorIndexDir = reader.ReadString();
            }
            if (reader.LocalName.Equals("WorksFileDir"))
            {
              WorksFileDir = reader.ReadString();
            }
            if (reader.LocalName.Equals("WorkCardDir"))
            {
              WorkCardDir = reader.ReadString();
            }
            if (reader.LocalName.Equals("ContentsDir"))
            {
              ContentsDir = reader.ReadString();
            }

            if (reader.LocalName.Equals("AuthorIndexSite"))
            {
              AuthorIndexSiteList.Add(reader.ReadString());
            }
            if (reader.LocalName.Equals("AuthorIndexSiteSelectedIndex"))
            {
              try
              {
                // Text that is not a valid Int32, such as an empty element, makes Convert.ToInt32
                // throw, and the index falls back to 0; the value is not checked against the list
                // size.
                AuthorIndexSiteSelectedIndex = Convert.ToInt32(reader.ReadString());
              }
              catch
              {
                AuthorIndexSiteSelectedIndex = 0;
              }
            }

            if (reader.LocalName.Equals("WorksFileSite"))
            {
              WorksFileSiteList.Add(reader.ReadString());
            }
            if (reader.LocalName.Equals("WorksFileSiteSelectedIndex"))
            {
              try
              {
                WorksFileSiteSelectedIndex = Convert.ToInt32(reader.ReadString());
              }
              catch
              {
                WorksFileSiteSelectedIndex = 0;
              }
            }

            if (reader.LocalName.Equals("WorkCardSite"))
            {
              WorkCardSiteList.Add(reader.ReadString());
            }
            if (reader.LocalName.Equals("WorkCardSiteSelectedIndex"))
            {
              try
              {
                WorkCardSiteSelectedIndex = Convert.ToInt32(reader.ReadString());
              }
              catch
              {
                WorkCardSiteSelectedIndex = 0;
              }
            }

            if (reader.LocalName.Equals("ContentsSite"))
            {
              ContentsSiteList.Add(reader.ReadString());
            }
            if (reader.LocalName.Equals("ContentsSiteSelectedIndex"))
            {
              try
              {
                ContentsSiteSelectedIndex = Convert.ToInt32(reader.ReadString());
              }
              catch
              {
                ContentsSiteSelectedIndex = 0;
              }
            }

            if (reader.LocalName.Equals("WorkFileType"))
            {
              try
              {
                // A parse failure sets 0 here, while SetDefault uses 1.
                WorkFileType = Convert.ToInt32(reader.ReadString());
              }
              catch
              {
                WorkFileType = 0;
              }
            }

            if (reader.LocalName.Equals("DeleteZipFile"))
            {
              // Only the exact text 1 gives true; 0, true or an empty element all give false.
              DeleteZipFile = (reader.ReadString() == "1" ? true : false);
            }
            if (reader.LocalName.Equals("DownLoadAuthorNameFolder"))
            {
              DownLoadAuthorNameFolder = (reader.ReadString() == "1" ? true : false);
            }
            if (reader.LocalName.Equals("DownLoadWorkNameFile"))
            {
              DownLoadWorkNameFile = (reader.ReadString() == "1" ? true : false);
            }
            if (reader.LocalName.Equals("Application"))
            {
              // An Application element whose type matches none of the five names leaves
              // workFileType as it was, so its Path and ContentsPathQuoted update the previously
              // chosen entry.
              if (reader.HasAttributes && reader.GetAttribute("type").Equals("Text"))
              {
                workFileType = SybeVo.PocketSkyView.WorkFileType.Text;
              }
              if (reader.HasAttributes && reader.GetAttribute("type").Equals("Ruby"))
              {
                workFileType = SybeVo.PocketSkyView.WorkFileType.Ruby;
              }
              if (reader.HasAttributes && reader.GetAttribute("type").Equals("HTML"))
              {
                workFileType = SybeVo.PocketSkyView.WorkFileType.HTML;
              }
              if (reader.HasAttributes && reader.GetAttribute("type").Equals("EBK"))
              {
                workFileType = SybeVo.PocketSkyView.WorkFileType.EBK;
              }
              if (reader.HasAttributes && reader.GetAttribute("type").Equals("PDF"))
              {
                workFileType = SybeVo.PocketSkyView.WorkFileType.PDF;
              }
            }
            if (reader.LocalName.Equals("Path"))
            {
              // Example: a Path read before any Application element calls GetApp with None, which
              // throws NotSupportedException; the outer catch turns this into false, and values
              // read before that point stay changed.
              GetApp(workFileType).Path = reader.ReadString();
            }
            if (reader.LocalName.Equals("ContentsPathQuoted"))
            {
              // Applies to the entry chosen by the most recent Application element, using the same
              // 1-or-not rule as the other flags.
              GetApp(workFileType).ContentsPathQuoted = (reader.ReadString() == "1" ? true : false);
            }

            if (reader.LocalName.Equals("AuthorListDisplayTimerInterval"))
            {
              try
              {
                // A non-numeric interval falls back to 100, the same value SetDefault uses.
                AuthorListDisplayTimerInterval = Convert.ToInt32(reader.ReadString());
              }
              catch
              {
                AuthorListDisplayTimerInterval = 100;
              }
            }
            if (reader.LocalName.Equals("WorkListDisplayTimerInterval"))
            {
              try
              {
                WorkListDisplayTimerInterval = Convert.ToInt32(reader.ReadString());
              }
              catch
              {
                WorkListDisplayTimerInterval = 100;
              }
            }

            if (reader.LocalName.Equals("OnLine"))
            {
              // Same rule as the other flags: only the text 1 turns OnLine on.
              OnLine = (reader.ReadString() == "1" ? true : false);
            }
          }
        }
      }
      catch
      {
        // Any exception during reading ends the loop and returns false, leaving the settings read
        // so far in place.
        return false;
      }
      finally
      {
        // Runs on both the success and failure paths, so the file is released even when a value
        // fails to apply.
        reader.Close();
      }
      return true;
    }

    /// <summary>
    /// 設定ファイルを削除する。
    /// </summary>
    /// <returns>成功 : True</returns>
    public bool Delete()
    {
      try
      {
        string filePath = Path.Combine(FilePath, FileName);
        // File.Delete does not throw when the file is absent, so a missing settings file still
        // returns true.
        File.Delete(filePath);
      }
      catch
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// 設定ファイルの存在の確認
    /// </summary>
    /// <returns>あり : True</returns>
    public bool Exists()
    {
      string filePath = Path.Combine(FilePath, FileName);
      // Uses the same FilePath and FileName combination as Write and Read, so it checks the file
      // those methods use.
      return File.Exists(filePath);
    }
    #endregion

  }
}
