/*
 * Lists the contents of one current folder for the file dialogs: FolderSearch is itself the list
 * of Entry rows, holding a Location that can be kept under an optional RootFolderPath. A caller
 * sets Location or moves up with UpFolder, calls Initialize to empty the list and counters, then
 * calls GetFolder and GetFile to append matches for each semicolon-separated pattern. Both sort
 * the list through Entry's string indexer using SortKey and Sorting, and GetFile then fills the
 * size text for every row. File type text comes from GetExtString, which caches registry lookups
 * in ExtTypeTable keyed by lower-cased extension.
 */
namespace SybeVo.Windows.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Text.RegularExpressions;

    /// <summary>
    /// Summary description for FolderSearch.
    /// </summary>
    internal class FolderSearch : System.Collections.Generic.List<Entry>
    {
        /// <summary>
        /// When true, GetExtString skips both the cache and the registry and gives every file that
        /// has an extension the generic file type text.
        /// </summary>
        bool fastSearch = false;
        /// <summary>
        /// Splits FolderSearchPattern and FileSearchPattern, so "*.txt;*.log" is searched as two
        /// separate patterns.
        /// </summary>
        public char FilterSeparator
        {
            get
            {
                return ';';
            }
        }

        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                // The path is made absolute before both checks, so a relative value such as "."
                // resolves against the current directory and ".." segments are resolved before
                // the root check. Location changes only when both checks pass.
                string fullName = new DirectoryInfo(value).FullName; // 相対パスから絶対パスへ変換
                if (this.RootFolderPath.Length > 0)
                {
                    // Case-insensitive prefix test: with root "\My Documents", "\My
                    // Documents\Work" passes and "\Windows" throws ArgumentException.
                    if (!IsIncludePath(this.RootFolderPath, fullName))
                    {
                        throw new System.ArgumentException();
                    }
                }
                if (!new DirectoryInfo(fullName).Exists)
                {
                    throw new System.IO.DirectoryNotFoundException();
                }
                location = fullName;
            }
        }
        /// <summary>
        /// The constructor sets this to the resolved current directory, so after construction it
        /// holds an absolute path that existed when it was set.
        /// </summary>
        string location = string.Empty;

        public string RootFolderPath
        {
            get
            {
                return rootFolderPath;
            }
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                // Trailing separators are trimmed, so "\Storage\" and "\Storage" set the same
                // root; a null or empty value turns the root restriction off.
                value = RemoveLastDirectorySeparatorChar(value);
                rootFolderPath = value;
            }
        }
        string rootFolderPath = string.Empty;

        public bool FastSearch
        {
            get
            {
                return fastSearch;
            }
            set
            {
                fastSearch = value;
            }
        }

        public string Name
        {
            get
            {
                return Path.GetFileName(this.Location);
            }
        }

        public int FolderCount
        {
            get
            {
                return folderCount;
            }
        }
        int folderCount = 0;

        public int FileCount
        {
            get
            {
                return fileCount;
            }
        }
        int fileCount = 0;

        /// <summary>
        /// Maps a lower-cased extension to its type text. GetExtString stores both hits and misses,
        /// so each extension reaches the registry at most once unless this table is changed.
        /// </summary>
        public System.Collections.Generic.Dictionary<System.String, System.String> ExtTypeTable =
            new System.Collections.Generic.Dictionary<System.String, System.String>();

        public string FolderSearchPattern = "*.*";
        public string FileSearchPattern = "*.*";

        /// <summary>
        /// Cast to int and passed to Entry's indexer when sorting; that indexer decides which
        /// column each value selects.
        /// </summary>
        public SortKeyType SortKey;
        public SortingType Sorting;

        /// <summary>
        /// 文字列リソース
        /// </summary>
        internal LoadString ls;


        /// <summary>
        /// Preloads the .exe and .lnk type names so those extensions are answered from the cache,
        /// then sets Location to ".", which throws if the current directory does not exist.
        /// </summary>
        public FolderSearch(LoadString ls)
        {
            this.ls = ls;
            ExtTypeTable[".exe"] = ls.FileType_Application;
            ExtTypeTable[".lnk"] = ls.FileType_Shortcut;
            this.SortKey = SortKeyType.Name;
            this.Sorting = SortingType.Ascending;
            // RootFolderPath is still empty here, so only the existence check in the setter
            // applies.
            this.Location = ".";
        }



        /// <summary>
        /// Needed between listings, because GetFolder and GetFile reset only their own counters and
        /// keep appending to the list.
        /// </summary>
        public void Initialize()
        {
            this.folderCount = 0;
            this.fileCount = 0;
            this.Clear();
        }


        /// <summary>
        /// パス文字列に指定したパスが含まれているか調べる
        /// </summary>
        /// <param name="rootPath">親のパス文字列</param>
        /// <param name="path">含んでいるか調べるパス文字列</param>
        public static bool IsIncludePath(string rootPath, string path)
        {
            // The root is regex-escaped so characters such as '.' and '\' match literally; only
            // the start of path is anchored, so any longer path beginning with the root passes.
            return (System.Text.RegularExpressions.Regex.IsMatch(path, string.Format("^{0}",
                System.Text.RegularExpressions.Regex.Escape(rootPath)),
                RegexOptions.IgnoreCase));
        }
        /// <summary>
        /// ルートフォルダか判断する
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static RootFolderType IsRootFolderType(string path)
        {
            // Relative paths are rejected first, so the patterns below only ever see rooted paths.
            if (!System.IO.Path.IsPathRooted(path))
                return RootFolderType.NotRoot;

            // ドライブなしのルート(e.g. "\" とか "/" )
            if ((path) == System.IO.Path.DirectorySeparatorChar.ToString())
                return RootFolderType.RootWithOutVolume;

            // ドライブルート(e.g. "Temp Storage:\\")
            if (System.Text.RegularExpressions.Regex.IsMatch(
                path,
                String.Format(@"^\w+{0}{1}{1}$",
                            System.IO.Path.VolumeSeparatorChar,
                            System.IO.Path.DirectorySeparatorChar),
                            RegexOptions.IgnoreCase))
                return RootFolderType.RootWithVolume;

            // UNC(e.g. "\\share\path")
            if (System.Text.RegularExpressions.Regex.IsMatch(
                path,
                String.Format(@"^{0}{0}{0}{0}\w+{0}{0}\w+$",
                            System.IO.Path.DirectorySeparatorChar),
                            RegexOptions.IgnoreCase))
                return RootFolderType.UNCRoot;

            // Any other rooted path, such as "\Temp\x", is an ordinary folder; only "\", a drive
            // form like "C:\" and a share form like "\\server\share" count as roots.
            return RootFolderType.NotRoot;
        }
        /// <summary>
        /// ルートフォルダか判断する
        /// </summary>
        /// <param name="path">判断するフォルダのパス。相対パスの場合 ルートではないと判断する。</param>
        public static bool IsRootFolder(string path)
        {
            // 相対パス
            if (!System.IO.Path.IsPathRooted(path))
                return false;

            // ドライブなしのルート(e.g. "\" とか "/" )
            if ((path) == System.IO.Path.DirectorySeparatorChar.ToString())
                return true;

            // ドライブルート(e.g. "Temp Storage:\\")
            if (System.Text.RegularExpressions.Regex.IsMatch(
                path,
                String.Format(@"^\w+{0}{1}{1}$",
                            System.IO.Path.VolumeSeparatorChar,
                            System.IO.Path.DirectorySeparatorChar),
                            RegexOptions.IgnoreCase))
                return true;

            // UNC(e.g. "\\share\path")
            if (System.Text.RegularExpressions.Regex.IsMatch(
                path,
                String.Format(@"^{0}{0}{0}{0}\w+{0}{0}\w+$",
                            System.IO.Path.DirectorySeparatorChar),
                            RegexOptions.IgnoreCase))
                return true;

            return false;
        }
        /// <summary>
        /// ルートフォルダか判断する
        /// </summary>
        /// <returns>ルートフォルダのとき真</returns>
        public bool IsNowRootFolder()
        {
            // Without a root restriction, the top is a drive, share or "\" root; with one, the
            // restricted folder itself is the top even when it lies deep in the tree.
            if(this.RootFolderPath.Length < 1)
                return FolderSearch.IsRootFolder(this.Location);

            return this.IsNowRootFolder(this.RootFolderPath, this.Location);
        }
        public bool IsNowRootFolder(string rootPath,string path)
        {
            // Whole-string, case-insensitive match: with root "\My Documents", only a path equal
            // to it counts as the top.
            return (System.Text.RegularExpressions.Regex.IsMatch(path, string.Format("^{0}$",
                System.Text.RegularExpressions.Regex.Escape(rootPath)),
                RegexOptions.IgnoreCase));
        }

        /// <summary>
        /// 引数で得られたパス内の文字列のうち最後の\をフォルダを含む文字の後ろに有る場合は削除して返す
        /// </summary>
        /// <param name="path"></param>
        /// <returns>削除後の文字列。Pathがぬるならぬるぽ</returns>
        public static string RemoveLastDirectorySeparatorChar(string path)
        {
            // A null path throws here; the RootFolderPath setter turns null into an empty string
            // before calling.
            if (path.Equals(string.Empty))
                return string.Empty;

            // Matches trailing separators not directly after "X:", so a drive root keeps its
            // single separator. Traces: "\Temp\\" becomes "\Temp", "C:\" is unchanged, and "\" is
            // emptied and then restored below.
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(
                    String.Format(@"(?<!\w:){0}+$",
                    System.Text.RegularExpressions.Regex.Escape(
                    System.IO.Path.DirectorySeparatorChar.ToString())));

            path = re.Replace(path, string.Empty);
            // Only a path made entirely of separators ends up empty; it becomes the
            // single-separator root.
            if (path.Length < 1)
                path = System.IO.Path.DirectorySeparatorChar.ToString();

            return path;
        }


        /// <summary>
        /// Returns false at the top without moving; otherwise the parent path goes through the
        /// Location setter, so its root and existence checks apply and may throw.
        /// </summary>
        public bool UpFolder()
        {
            if (IsNowRootFolder())
                return false;
            else
                Location = Path.GetDirectoryName(Location);

            return true;
        }





		/// <summary>
		/// 指定した要素にヒットするフォルダを配列に追加する
		/// </summary>
		/// <returns>見つけたフォルダの数</returns>
		public int GetFolder()
		{
            // Only the counter is reset; entries already in the list stay, so callers run
            // Initialize first for a fresh listing.
            folderCount = 0;
			DirectoryInfo di;
			string[] filters = FolderSearchPattern.Split(FilterSeparator);

            int i;
            // Each pattern is searched separately, so a folder matching two patterns is added and
            // counted once per pattern.
            for(i=0; i<filters.Length; i++)
			{
                foreach (string path in System.IO.Directory.GetDirectories(this.Location, filters[i]))
                {
                    System.Console.WriteLine("Found : " + path);
                    di = new DirectoryInfo(path);
                    this.Add(new Entry(di));
                    folderCount++;
                }
            }
 
            // 指定したソートキーで並び替え
            switch (Sorting)
            {
                // Sorts the whole list, including entries added earlier, by the string each Entry
                // returns for SortKey; any Sorting value other than these two leaves the search
                // order.
                case SortingType.Ascending:
                    this.Sort((x, y) => x[(int)SortKey].CompareTo(y[(int)SortKey]));
                    break;

                case SortingType.Descending:
                    this.Sort((x, y) => y[(int)SortKey].CompareTo(x[(int)SortKey]));
                    break;
            }

            return this.FolderCount;
		}

		/// <summary>
		/// 指定した要素にヒットするファイルを配列に追加する
		/// </summary>
		/// <returns>見つけたファイルの数</returns>
		public int GetFile()
		{
            // As in GetFolder, only the counter is reset; after GetFolder without Initialize,
            // folders and files share the list and are sorted together.
            fileCount = 0;
			FileInfo fi;
			Entry e;
			string[] filters = FileSearchPattern.Split(FilterSeparator);

            int i;
            for(i=0; i<filters.Length; i++)
			{
                foreach (string path in System.IO.Directory.GetFiles(this.Location, filters[i]))
                {
                    fi = new FileInfo(path);
                    e = new Entry(fi);
                    // The type text comes from GetExtString, so the first time an extension is
                    // seen it may be read from the registry.
                    e.ExtType = GetExtString(e.Extension);
                    this.Add(e);
                    fileCount++;
				}
			}

            // 指定したソートキーで並び替え
            switch (Sorting)
            {
                case SortingType.Ascending:
                    this.Sort((x, y) => x[(int)SortKey].CompareTo(y[(int)SortKey]));
                    break;

                case SortingType.Descending:
                    this.Sort((x, y) => y[(int)SortKey].CompareTo(x[(int)SortKey]));
                    break;
            }

            // Runs after sorting and covers every row in the list; folder rows have Size 0 and get
            // "0 KB".
            for(i=0; i<this.Count; i++)
            {
                this[i].SizeString = ByteToKB(this[i].Size);
            }
            return FileCount;
		}


        /// <summary>
        /// Index i is the unit for 1024 to the power i; ByteToKB uses index 1 directly.
        /// </summary>
        public static string[] SizeUnit = new string[]{"B","KB","MB","GB"};



		/// <summary>
		/// バイト数を適切な単位に変換します
		/// </summary>
		public static string ByteToUnit(long paramBytes)
		{
            if (paramBytes < 0L)
                throw new System.ArgumentException();

			// Divides by 1024 with two-decimal rounding until the value is under 1024: 1536 gives
			// "1.5 KB" and 1048576 gives "1 MB". At 1024 GB or more the loop ends and the number
			// is returned with no unit.
			double calc = paramBytes;

            int i;
            for(i=0; i<SizeUnit.Length; i++)
            {
                if (calc < 1024)
                    return string.Format("{0} {1}", calc.ToString(), SizeUnit[i]);

                calc = System.Math.Round(calc / 1024d, 2);
            }

			return calc.ToString();
		}



        /// <summary>
		/// バイト数をKBに変換します
		/// </summary>
		public static string ByteToKB(long paramBytes)
		{
            if (paramBytes < 0L)
                throw new System.ArgumentException();

			// Always in KB whatever the size, and formatted in the current culture: 1536 gives
			// "1.5 KB" and 500 gives "0.49 KB".
			double calc = System.Math.Round(paramBytes / 1024d, 2);

			return string.Format("{0} {1}", calc.ToString(), SizeUnit[1]);
		}


        /// <summary>
        /// 空いているフォルダ名を返します。
        /// </summary>
        /// <param name="newFolderName">新しく作成するフォルダの名前</param>
        /// <returns>得た時点で空いているパスの文字列</returns>
        public DirectoryInfo GetNewFolderName(string newFolderName)
        {
            return GetNewFolderName(this.Location, newFolderName);
        }

        public DirectoryInfo GetNewFolderName(string newFolderPath, string newFolderName)
        {
            int num = 1;
            // A folder path of "\" becomes empty, so Path.Combine returns the bare name instead of
            // "\name".
            if(newFolderPath.Equals(System.IO.Path.DirectorySeparatorChar.ToString()))
                newFolderPath = string.Empty;

            DirectoryInfo di = new DirectoryInfo(Path.Combine(newFolderPath, newFolderName));

            // Tries "name", then "name (2)", "name (3)" and so on; nothing is created, so the
            // returned name is only known to be free when it was checked.
            while(di.Exists)
            {
                num++;
                di = new DirectoryInfo(Path.Combine(newFolderPath, string.Format("{0} ({1})",newFolderName, num)));
            }

            return di;
        }



        /// <summary>
        /// 指定したファイルの拡張子からファイルの種類を調べます
        /// </summary>
        /// <param name="sourceExt">指定したファイルの拡張子（ドットを含む）</param>
        /// <returns>ファイルの種類を表す文字列</returns>
        public string GetExtString(string sourceExt)
        {
            // Uses string equality, so a null extension gets the unknown type without throwing.
            if (sourceExt == string.Empty || sourceExt == null)
                return ls.FileType_UnknownType;

            if (FastSearch)
                return ls.FileType_File;

            // Lower-casing lets ".TXT" and ".txt" share one cache entry and one registry lookup.
            sourceExt = sourceExt.ToLower();
            System.String cacheKey = sourceExt;

            if (ExtTypeTable.ContainsKey(cacheKey))
                return ExtTypeTable[cacheKey];

            // Two lookups under HKEY_CLASSES_ROOT: the extension key's default value gives a class
            // name, and that class key's default value gives the text shown. Both rewrite
            // sourceExt in place, and GetFileType runs only if GetExtType succeeded.
            if (GetExtType(ref sourceExt) && GetFileType(ref sourceExt))
            {
                ExtTypeTable[cacheKey] = sourceExt;
                return sourceExt;
            }

            // Failures are cached as well, so an extension with no registry entry is not looked up
            // again.
            ExtTypeTable[cacheKey] = ls.FileType_UnknownType;
            return ls.FileType_UnknownType;
        }

        /// <summary>
        /// Replaces paramExt with its key's default value only when both the key and the value
        /// exist; when it returns false, the argument is unchanged.
        /// </summary>
        public bool GetExtType(ref string paramExt)
        {
            Microsoft.Win32.RegistryKey hKRoot =
                Microsoft.Win32.Registry.ClassesRoot.OpenSubKey( paramExt );

            if (hKRoot == null)
                return false;

            string retExtType = (string)hKRoot.GetValue(string.Empty);
            // The key is closed before the null check, so it is released on both outcomes.
            hKRoot.Close();

            if(retExtType == null)
                return false;

            paramExt = retExtType;

            return true;
        }

        /// <summary>
        /// Same steps as GetExtType, applied to the class name that GetExtType produced.
        /// </summary>
        public bool GetFileType(ref string paramExtType)
        {
            Microsoft.Win32.RegistryKey hKRoot =
                Microsoft.Win32.Registry.ClassesRoot.OpenSubKey( paramExtType );

            if (hKRoot == null)
                return false;

            string retExtType = (string)hKRoot.GetValue(string.Empty);
            hKRoot.Close();

            if(retExtType == null)
                return false;

            paramExtType = retExtType;

            return true;
        }
    }






    /// <summary>
    /// One row of a listing; directory rows keep Size at 0, and every row's SizeString stays empty
    /// until GetFile fills it.
    /// </summary>
    internal class Entry
    {
        public long Size;
        public FileAttributes Attributes;

		public string FullName = string.Empty;
		public string Name = string.Empty;
		public string Extension = string.Empty;
		public string SizeString = string.Empty;
		public string ExtType = string.Empty;
		/// <summary>
		/// Stays at DateTime.MinValue for rows made with the parameterless constructor.
		/// </summary>
		public DateTime Date = new DateTime();

        public Entry()
        {
        }

        public Entry(DirectoryInfo di)
		{
			this.FullName = di.FullName;
			this.Name = di.Name;
			// A directory name containing a dot, such as "a.b", gets ".b" here, just as a file
			// would.
			this.Extension = di.Extension;

			this.Date = di.LastWriteTime;

            this.Attributes = di.Attributes;
		}

		public Entry(FileInfo fi)
		{
			this.FullName = fi.FullName;
			this.Name = fi.Name;
			this.Extension = fi.Extension;
			this.Size = fi.Length;

			this.Date = fi.LastWriteTime;

            this.Attributes = fi.Attributes;
        }

        /// <summary>
        /// Columns in display order: name, size text, type, date and time in the current culture's
        /// short formats, then the zero-padded size.
        /// </summary>
        public string[] ToStrings()
        {
            return new string[]{
                        this.Name,
                        this.SizeString,
                        this.ExtType,
                        string.Format("{0} {1}", this.Date.ToShortDateString(), this.Date.ToShortTimeString()),
                        // Sort用文字列掛けた時に見栄え悪いから
                        // [+ 00000000 00000] とかなって欲しいだけど 文字前降りしてもらえないので…
                        string.Format("{0,10:D10}",this.Size)
            };
        }

        public string this[int index]
        {
            get
            {
                switch (index)
                {
                    case 1:
                        // Ten-digit zero padding makes string order match numeric order, so
                        // 0000000900 sorts before 0000001024.
                        return string.Format("{0,10:D10}", this.Size);
                    case 2:
                        return this.ExtType;
                    // Sortable text such as "2008-03-09T16:05:07", so the string order is the time
                    // order whatever the culture's date format.
                    case 3:
                        // Sortable text ("2008-03-09T16:05:07"), so the string order is the
                        // time order whatever the culture's date format.
                        return this.Date.ToString("s");
                    // Index 0 and any other unlisted index fall back to the name, so an unlisted
                    // SortKey still sorts by name.
                    default:
                        return this.Name;
                }
            }
        }
    }
}
