/*
 * Loads word lists from .scel and .txt files into memory, keyed by each file's name, and returns a
 * random word from a chosen list. Both InitWords overloads first clear every list and then read
 * each non-null file, so each call replaces the earlier set. ReadWords picks a reader by
 * extension, and RandomWord returns "" for an unknown key or an empty list.
 */
using CalabashTools;
using DanmuPro.BLL;
using System.Collections.Generic;
using System.IO;

namespace DanmuPro.Model.Storage
{
    internal class WordsStorage
    {
        private static WordsStorage _instance;
        private IDictionary<string, List<string>> _words { get; set; }

        private WordsStorage()
        {
            if (_words == null)
            {
                _words = new Dictionary<string, List<string>>();
            }
        }

        internal static WordsStorage Instance()
        {
            if (_instance == null)
            {
                _instance = new WordsStorage();
            }
            return _instance;
        }

        internal void InitWords(string dir)
        {
            _words.Clear();
            FileInfo[] files = FileIO.ListSubFiles(dir);
            // A null listing leaves the store empty, because it was already cleared above.
            if(files == null)
            {
                return;
            }

            foreach(var file in files)
            {
                if(file == null)
                {
                    continue;
                }
                ReadWords(file);
            }
        }

        internal void InitWords(IList<FileInfo> files)
        {
            _words.Clear();

            if(files == null)
            {
                return;
            }

            foreach(FileInfo file in files)
            {
                if(file == null)
                {
                    continue;
                }
                ReadWords(file);
            }
           
        }

        internal string RandomWord(string key)
        {
            if (!_words.ContainsKey(key))
            {
                return "";
            }
            List<string> values = _words[key];
            if (values == null || values.Count == 0)
            {
                return "";
            }
            // The index comes from NumberUtils.RandomInt given the list size; for a three-word
            // list, 3 is passed.
            return values[NumberUtils.RandomInt(values.Count)];
        }

        private void ReadWords(FileInfo file)
        {
            // Extensions are compared exactly, so files such as ".TXT" or ".Scel", and any other
            // type, are skipped without error.
            if (file.Extension.Equals(".scel"))
            {
                ReadScel(file);
            }
            else if (file.Extension.Equals(".txt"))
            {
                ReadTxt(file);
            }
        }

        private void ReadScel(FileInfo file)
        {
            if (_words == null)
            {
                return;
            }

            List<string> result = new List<string>();
            // The out argument replaces the list made above. A null result stores nothing, while
            // an empty list is stored and later makes RandomWord return "".
            AppBLL.ReadScel(file.FullName, out result);
            if (result == null)
            {
                return;
            }

            // When two files share a name, such as a.txt from two folders passed to the list
            // overload, only the first one read is kept.
            if (!_words.ContainsKey(file.Name))
            {
                _words.Add(file.Name, result);
            }
        }

        private void ReadTxt(FileInfo file)
        {
            if (_words == null)
            {
                return;
            }

            List<string> lines = FileIO.ReadLines(file.FullName);
            if (lines == null)
            {
                return;
            }

            // Each line read becomes one word, with no trimming or filtering, so blank lines can
            // be returned by RandomWord.
            if (!_words.ContainsKey(file.Name))
            {
                _words.Add(file.Name, lines);
            }
        }
    }
}
