/*
 * Reads Aozora Bunko HTML pages (an author index, one author's work list and a work card) and a
 * local XML cache of the same three levels, filling the caller's AuthorArray, Author or Work
 * objects in place; it also writes that XML cache back out. The HTML parsers decode EUC-JP text
 * line by line, or whole for the card, with shared static regular expressions. The XML parsers
 * walk an XmlTextReader and keep a pending object until its closing tag. Every method clears its
 * target before filling it, catches all exceptions and reports the outcome as a bool, so a false
 * result can leave a partly filled target.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;

namespace SybeVo.PocketSkyView {
    /// <summary>
    /// Holds no instance state; the compiled patterns below are static and read-only in use, and
    /// each public method is a self-contained static call.
    /// </summary>
    public class FileParser {
        /// <summary>
        /// Used only by Parse_AozoraAuthorIndex_old, which runs this and the next pattern
        /// separately against each line.
        /// </summary>
        private static Regex Regex_AozoraAuthorIndex_Section = new Regex("<h2><a name=\"sec\\d+\">.+</a></h2>", RegexOptions.Compiled | RegexOptions.Singleline);
        private static Regex Regex_AozoraAuthorIndex_Author = new Regex("<li><a href=\"person(\\d+).html#sakuhin_list_1\">(.+)</a>　", RegexOptions.Compiled);
        /// <summary>
        /// Alternation that drives the current author index parser: a section heading fills group
        /// 1, while an author entry leaves group 1 empty and fills group 2 (person number) and
        /// group 3 (name). The lazy quantifiers let several headings or entries on one line come
        /// back as separate matches.
        /// </summary>
        private static Regex Regex_AozoraAuthorIndex = new Regex("(?:<h2><a name=\"sec\\d+\">(.+?)</a></h2>)|(?:<li><a href=\"person(\\d+).html#sakuhin_list_1\">(.+?)</a>　)", RegexOptions.Compiled);
        /// <summary>
        /// Groups are href, link text, the text between the closing anchor and the full-width
        /// opening parenthesis, the kana usage text, and the numeric work ID. Unlike the other
        /// patterns it is not compiled.
        /// </summary>
        private static Regex Regex_AozoraWorksFile = new Regex("<li><a href=\"(.+?)\">(.+?)</a>(.+?)\\（(.+?)、作品ID：(\\d+)");
        /// <summary>
        /// Singleline lets the lazy gap cross line breaks, so the capture is the href of the first
        /// anchor after the first alt attribute starting with this prefix; the next four patterns
        /// do the same for their own prefixes.
        /// </summary>
        private static Regex Regex_AozoraWorkCard_Text = new Regex("alt=\"txt.*?<a href=\"(.+?)\">", RegexOptions.Compiled | RegexOptions.Singleline);
        private static Regex Regex_AozoraWorkCard_Ruby = new Regex("alt=\"rtxt.*?<a href=\"(.+?)\">", RegexOptions.Compiled | RegexOptions.Singleline);
        private static Regex Regex_AozoraWorkCard_HTML = new Regex("alt=\"html.*?<a href=\"(.+?)\">", RegexOptions.Compiled | RegexOptions.Singleline);
        private static Regex Regex_AozoraWorkCard_EBK = new Regex("alt=\"ebk.*?<a href=\"(.+?)\">", RegexOptions.Compiled | RegexOptions.Singleline);
        private static Regex Regex_AozoraWorkCard_PDF = new Regex("alt=\"pdf.*?<a href=\"(.+?)\">", RegexOptions.Compiled | RegexOptions.Singleline);

        #region 作者リスト取得
        /// <summary>
        /// 作者リストを取得する(new)
        /// </summary>
        /// <param name="fullpath">作者リストファイルのパス</param>
        /// <param name="array">格納する配列</param>
        /// <returns>成功した場合true</returns>
        public static bool Parse_AozoraAuthorIndex(string fullpath, ref AuthorArray array) {
            string readString = string.Empty;
            // Section counter; it stays -1 until the first heading is matched, and each heading
            // moves it to the next slot of array.
            int index = -1;
            // Cleared before the file is opened, so a failed read returns false with whatever was
            // added up to the error.
            array.Clear();

            try {
                using (StreamReader sr = new StreamReader(fullpath, Encoding.GetEncoding("EUC-JP"))) {
                    while ((readString = sr.ReadLine()) != null) {
                        // All matches on a line are visited, since one line can hold a heading and
                        // several author entries.
                        for (Match match = Regex_AozoraAuthorIndex.Match(readString); match.Success; match = match.NextMatch()) {

                            // あ行かを判別
                            if (!"".Equals(match.Result("$1"))) {
                                // Before moving to a new section, the section just finished has
                                // its capacity trimmed to its count to release spare list space.
                                if (index > -1) array[index].Capacity = array[index].Count;
                                ++index;
                            }

                            // IDと名前を取得
                            if ("".Equals(match.Result("$1"))) {
                                Author newAuthor = new Author();
                                try {
                                    // The group holds digits only, so this fails only on values
                                    // beyond Int32, which then become ID 0.
                                    newAuthor.ID = Convert.ToInt32(match.Result("$2"));
                                }
                                catch {
                                    newAuthor.ID = 0;
                                }
                                // Only ASCII spaces are trimmed from the end of the name.
                                newAuthor.Name = match.Result("$3").TrimEnd(' ');
                                array[index].Add(newAuthor);
                            }
                        }
                    }
                }
            }
            catch {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 作者リストを取得する(old)
        /// </summary>
        /// <param name="fullpath">作者リストファイルのパス</param>
        /// <param name="array">格納する配列</param>
        /// <returns>成功した場合true</returns>
        public static bool Parse_AozoraAuthorIndex_old(string fullpath, ref AuthorArray array) {
            // Older line parser: each line is tested once for a heading and once for an author, so
            // at most one author per line is read, names are not trimmed and section capacities
            // are left as they are.
            Match match;
            string readString = string.Empty;
            int index = -1;

            array.Clear();
            try {
                using (StreamReader sr = new StreamReader(fullpath, Encoding.GetEncoding("EUC-JP"))) {
                    while ((readString = sr.ReadLine()) != null) {
                        // あ行かどうかを判別
                        match = Regex_AozoraAuthorIndex_Section.Match(readString);
                        // The heading pattern is greedy and Singleline, but against a single line
                        // it only has to confirm that a heading appears somewhere on it.
                        if (match.Success) ++index;

                        // IDと名前を取得
                        match = Regex_AozoraAuthorIndex_Author.Match(readString);
                        if (match.Success) {
                            Author newAuthor = new Author();
                            try {
                                newAuthor.ID = Convert.ToInt32(match.Result("$1"));
                            }
                            catch {
                                newAuthor.ID = 0;
                            }
                            newAuthor.Name = match.Result("$2");
                            array[index].Add(newAuthor);
                        }
                    }
                }
            }
            catch {
                return false;
            }

            return true;
        }
        #endregion

        #region 作者の作品リストを取得
        /// <summary>
        /// 作者の作品リストを取得する(new)
        /// </summary>
        /// <param name="fullpath">作者の作品リストファイルのパス</param>
        /// <param name="author">格納する作者オブジェクト</param>
        /// <returns>成功した場合true</returns>
        public static bool Parse_AozoraWorksFile(string fullpath, ref Author author) {
            string readString = string.Empty;
            // Cleared up front; the capacity trim at the end runs only when the whole file was
            // read.
            author.Works.Clear();

            try {
                using (StreamReader sr = new StreamReader(fullpath, Encoding.GetEncoding("EUC-JP"))) {
                    int id = 0;
                    string title = string.Empty;
                    string kanazukai = string.Empty;
                    string href = string.Empty;
                    Work newWork = new Work();

                    while((readString = sr.ReadLine()) != null) {
                        Match match;
                        // Each match is one work entry; several entries on one line are all taken.
                        for (match = Regex_AozoraWorksFile.Match(readString); match.Success; match = match.NextMatch()) {
                            href = match.Result("$1");
                            title = "　".Equals(match.Result("$3")) ? match.Result("$2") : match.Result("$2") + match.Result("$3");
                            kanazukai = match.Result("$4");
                            try {
                                // A digit run too large for Int32 falls back to ID 0 instead of
                                // failing the file.
                                id = Convert.ToInt32(match.Result("$5"));
                            }
                            catch {
                                id = 0;
                            }
                            // The new object is not stored here; author is passed only to the
                            // constructor, and the Works count trimmed below is whatever that
                            // leaves.
                            new Work(author, id, title, kanazukai, href);
                        }
                    }
                }
            }
            catch {
                return false;
            }

            // Trimming capacity to count keeps each author's work list from holding unused slots.
            author.Works.Capacity = author.Works.Count;
            return true;
        }

        /// <summary>
        /// 作者の作品リストを取得する(old)
        /// </summary>
        /// <param name="fullpath">作者の作品リストファイルのパス</param>
        /// <param name="author">格納する作者オブジェクト</param>
        /// <returns>成功した場合true</returns>
        public static bool Parse_AozoraWorksFile_old(string fullpath, ref Author author) {
            string readString = string.Empty;
            author.Works.Clear();

            try {
                using (StreamReader sr = new StreamReader(fullpath, Encoding.GetEncoding("EUC-JP"))) {
                    // Same loop as Parse_AozoraWorksFile except that only the first entry on each
                    // line is read and the title rule differs.
                    int id = 0;
                    string title = string.Empty;
                    string kanazukai = string.Empty;
                    string href = string.Empty;
                    Work newWork = new Work();

                    while ((readString = sr.ReadLine()) != null) {
                        Match match = Regex_AozoraWorksFile.Match(readString);
                        if (match.Success) {
                            href = match.Result("$1");
                            // Here a lone full-width space in $3 selects $2 and anything else
                            // replaces the title with $3 alone, with stray closing tags removed;
                            // this differs from the new parser's rule.
                            title = "　".Equals(match.Result("$3")) ? match.Result("$2").Replace("</a>", "") : match.Result("$3").Replace("</a>", "");
                            kanazukai = match.Result("$4");
                            try {
                                id = Convert.ToInt32(match.Result("$5"));
                            }
                            catch {
                                id = 0;
                            }
                            // As in the newer parser, only the Work constructor receives author;
                            // the object itself is discarded.
                            new Work(author, id, title, kanazukai, href);
                        }
                    }
                }
            }
            catch {
                return false;
            }

            author.Works.Capacity = author.Works.Count;
            return true;
        }
        #endregion

        #region 作品カードを取得
        /// <summary>
        /// 作品カードを取得する
        /// </summary>
        /// <param name="fullpath">作品カードファイルのパス</param>
        /// <param name="work">格納する作品オブジェクト</param>
        /// <returns>成功した場合true</returns>
        public static bool Parse_AozoraWorkCard(string fullpath, ref Work work) {
            string readString = string.Empty;

            // 作品カードを読み込む
            try {
                using (StreamReader sr = new StreamReader(fullpath, Encoding.GetEncoding("EUC-JP"))) {
                    // The whole card is read at once because the patterns match across line
                    // breaks.
                    readString = sr.ReadToEnd();
                }
            }
            catch {
                // A failed read returns before Files.Clear, so the work keeps the file list it
                // had.
                return false;
            }

            // 各フォーマットのパスを取得する
            work.Files.Clear();
            Match match;

            match = Regex_AozoraWorkCard_Text.Match(readString);
            // The constructor is given work and the result is not kept, the same pattern used for
            // every format below.
            if (match.Success) new TextFile(work, match.Result("$1"));

            match = Regex_AozoraWorkCard_Ruby.Match(readString);
            if (match.Success) new RubyFile(work, match.Result("$1"));

            match = Regex_AozoraWorkCard_HTML.Match(readString);
            if (match.Success) new HTMLFile(work, match.Result("$1"));

            match = Regex_AozoraWorkCard_EBK.Match(readString);
            if (match.Success) new EBKFile(work, match.Result("$1"));

            match = Regex_AozoraWorkCard_PDF.Match(readString);
            if (match.Success) new PDFFile(work, match.Result("$1"));

            // Only files actually found take up space in the list after this trim.
            work.Files.Capacity = work.Files.Count;
            return true;
        }
        #endregion

        #region SybeVoXML作者インデックスを取得
        /// <summary>
        /// SybeVoXML作者インデックスを取得する
        /// </summary>
        /// <param name="fullpath">SybeVoXML作者インデックスファイルのパス</param>
        /// <param name="array">格納する配列</param>
        /// <returns>成功した場合true</returns>
        public static bool Parse_SybeVoXMLAuthorIndex(string fullpath, ref AuthorArray array) {
            XmlReader xmlr;
            // Created up front so that ID or Name elements appearing before any Author element
            // have an object to write into.
            Author newAuthor = new Author();
            int index = -1;
            array.Clear();

            try {
                XmlTextReader textReader = new XmlTextReader(fullpath);
                // With no resolver, external resources such as a referenced DTD are not fetched
                // while reading.
                textReader.XmlResolver = null;
                xmlr = textReader;
            }
            catch {
                return false;
            }

            try {
                while (xmlr.Read()) {
                    switch (xmlr.NodeType) {
                        case XmlNodeType.Element:
                            // Only a Yomi element carrying attributes opens a new section; its
                            // attribute value is not read, so sections fill in document order.
                            if (xmlr.LocalName.Equals("Yomi") && xmlr.HasAttributes) ++index;
                            if (xmlr.LocalName.Equals("Author")) newAuthor = new Author();
                            if (xmlr.LocalName.Equals("ID")) {
                                try {
                                    // ReadString returns the element's text and leaves the reader
                                    // on its end tag, so the later name checks in this case see
                                    // the same LocalName and none of them match.
                                    newAuthor.ID = Convert.ToInt32(xmlr.ReadString());
                                }
                                catch {
                                    newAuthor.ID = 0;
                                }
                            }
                            if (xmlr.LocalName.Equals("Name")) newAuthor.Name = xmlr.ReadString();
                            break;
                        case XmlNodeType.EndElement:
                            // The author is committed to the current section only at its closing
                            // tag, after ID and Name have been read.
                            if (xmlr.LocalName.Equals("Author")) array[index].Add(newAuthor);
                            break;
                    }
                }
            }
            catch {
                return false;
            }
            finally {
                // Runs on success and on failure, so the file handle is released either way.
                xmlr.Close();
            }

            return true;
        }
        #endregion

        #region SybeVoXML作者の作品リストを取得
        /// <summary>
        /// SybeVoXML作者の作品リストを取得する
        /// </summary>
        /// <param name="fullpath">SybeVoXML作者の作品リストファイルのパス</param>
        /// <param name="author">格納する作者オブジェクト</param>
        /// <returns>成功した場合true</returns>
        public static bool Parse_SybeVoXMLWorksFile(string fullpath, ref Author author) {
            // Cleared first; on a parse error the works added before it stay in the list.
            author.Works.Clear();
            XmlReader xmlr;

            try {
                XmlTextReader textReader = new XmlTextReader(fullpath);
                textReader.XmlResolver = null;
                xmlr = textReader;
            }
            catch {
                return false;
            }

            try {
                // One pending Work collects ID, Name, Kanazukai and WorkCardPath until its closing
                // tag; elements outside a Work would carry over into the next one.
                Work newWork = new Work();
                while (xmlr.Read()) {
                    switch (xmlr.NodeType) {
                        case XmlNodeType.Element:
                            if (xmlr.LocalName.Equals("ID")) {
                                try {
                                    newWork.ID = Convert.ToInt32(xmlr.ReadString());
                                }
                                catch {
                                    newWork.ID = 0;
                                }
                            }
                            if (xmlr.LocalName.Equals("Name")) newWork.Name = xmlr.ReadString();
                            if (xmlr.LocalName.Equals("Kanazukai")) newWork.Kanazukai = xmlr.ReadString();
                            if (xmlr.LocalName.Equals("WorkCardPath")) newWork.FilePath = xmlr.ReadString();
                            break;
                        case XmlNodeType.EndElement:
                            if (xmlr.LocalName.Equals("Work")) {
                                // Parent is set here rather than through the constructor, so this
                                // path does not go through the constructor that takes author.
                                newWork.Parent = author;
                                author.Works.Add(newWork);
                                // A fresh object is needed because the one just added is now held
                                // by the list.
                                newWork = new Work();
                            }
                            break;
                    }
                }
            }
            catch {
                return false;
            }
            finally {
                xmlr.Close();
            }

            author.Works.Capacity = author.Works.Count;
            return true;
        }
        #endregion

        #region SybeVoXML作品カードを取得
        /// <summary>
        /// SybeVoXML作品カードを取得する
        /// </summary>
        /// <param name="fullpath">SybeVoXML作品カードファイルのパス</param>
        /// <param name="work">格納する作品オブジェクト</param>
        /// <returns>成功した場合true</returns>
        public static bool Parse_SybeVoXMLWorkCard(string fullpath, ref Work work) {
            // Cleared before the reader is created, so unlike the HTML card parser a failure to
            // open leaves the work with no files.
            work.Files.Clear();
            XmlReader xmlr;

            try {
                XmlTextReader textReader = new XmlTextReader(fullpath);
                textReader.XmlResolver = null;
                xmlr = textReader;
            }
            catch {
                return false;
            }

            try {
                while (xmlr.Read()) {
                    switch (xmlr.NodeType) {
                        case XmlNodeType.Element:
                            // The root element name is never checked; any element with one of
                            // these five names adds a file, and repeats add more than one of the
                            // same kind.
                            if (xmlr.LocalName.Equals("TextFilePath")) new TextFile(work, xmlr.ReadString());
                            if (xmlr.LocalName.Equals("RubyFilePath")) new RubyFile(work, xmlr.ReadString());
                            if (xmlr.LocalName.Equals("HTMLFilePath")) new HTMLFile(work, xmlr.ReadString());
                            if (xmlr.LocalName.Equals("EBKFilePath")) new EBKFile(work, xmlr.ReadString());
                            if (xmlr.LocalName.Equals("PDFFilePath")) new PDFFile(work, xmlr.ReadString());
                            break;
                    }
                }
            }
            catch {
                return false;
            }
            finally {
                xmlr.Close();
            }

            // Shrinks the list to the files actually read.
            work.Files.Capacity = work.Files.Count;
            return true;
        }
        #endregion

        #region SybeVoXML作者インデックスを書き込み
        /// <summary>
        /// SybeVoXML作者インデックスを書き込みする
        /// </summary>
        /// <param name="fullpath">書き込むSybeVoXML作者インデックスファイルのパス</param>
        /// <param name="array">書き込むデータの元となる配列</param>
        /// <returns>成功した場合true</returns>
        public static bool Write_SybeVoXMLAuthorIndex(string fullpath, ref AuthorArray array) {
            try {
                // Overwrites any existing file; Encoding.UTF8 makes the writer emit a byte order
                // mark ahead of the declaration.
                using (StreamWriter sw = new StreamWriter(fullpath, false, System.Text.Encoding.UTF8)) {
                    // XMLを書き込む
                    sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                    sw.WriteLine("<Authors>");
                    // Every section up to BaseCount is written, empty ones included, and each Yomi
                    // gets its index as the type attribute so that Parse_SybeVoXMLAuthorIndex,
                    // which counts attributed Yomi elements, rebuilds the sections in the same
                    // order.
                    for (int i = 0; i < array.BaseCount; ++i) {
                        sw.WriteLine("\t<Yomi type=\"" + i.ToString() + "\">");
                        for (int j = 0; j < array[i].Count; ++j) {
                            // The author's own method supplies the fragment written inside the
                            // section.
                            sw.Write(array[i][j].ToAuthorIndexString());
                        }
                        sw.WriteLine("\t</Yomi>");
                    }
                    sw.WriteLine("</Authors>");
                }
                return true;
            }
            catch {
                return false;
            }
        }
        #endregion

        #region SybeVoXML作者の作品リストを書き込み
        /// <summary>
        /// SybeVoXML作者の作品リストを書き込みする
        /// </summary>
        /// <param name="fullpath">書き込むSybeVoXML作者の作品リストファイルのパス</param>
        /// <param name="author">書き込むデータの元となる作者オブジェクト</param>
        /// <returns>成功した場合true</returns>
        public static bool Write_SybeVoXMLWorksFile(string fullpath, ref Author author) {
            try {
                using (StreamWriter sw = new StreamWriter(fullpath, false, System.Text.Encoding.UTF8)) {
                    // XMLを書き込む
                    sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                    sw.WriteLine("<Works>");
                    for (int i = 0; i < author.Works.Count; ++i) {
                        // Each work writes its own fragment; the surrounding Works element matches
                        // the Work end tags that Parse_SybeVoXMLWorksFile looks for.
                        sw.Write(author.Works[i].ToWorkFilesString());
                    }
                    sw.WriteLine("</Works>");
                    // Returning inside the using block still disposes the writer first, which
                    // flushes the text to disk.
                    return true;
                }
            }
            catch {
                return false;
            }
        }
        #endregion

        #region SybeVoXML作品カードを書き込み
        /// <summary>
        /// SybeVoXML作品カードを書き込みする
        /// </summary>
        /// <param name="fullpath">書き込むSybeVoXML作品カードファイルのパス</param>
        /// <param name="work">書き込むデータの元となる作品オブジェクト</param>
        /// <returns>成功した場合true</returns>
        public static bool Write_SybeVoXMLWorkCard(string fullpath, ref Work work) {
            try {
                using (StreamWriter sw = new StreamWriter(fullpath, false, System.Text.Encoding.UTF8)) {
                    // XMLを書き込む
                    sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                    // The single card is wrapped in a Works root; the card reader ignores the root
                    // name and keys only on the file path elements.
                    sw.WriteLine("<Works>");
                    sw.Write(work.ToWorkCardString());
                    sw.WriteLine("</Works>");
                    return true;
                }
            }
            catch {
                return false;
            }
        }
        #endregion
    }
}
