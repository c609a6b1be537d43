// Stands in for CalabashIni.IniFile of the maker's CalabashIni library: reads and writes "[section]" / "key=value" lines of an .ini file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace CalabashIni
{
    public class IniFile
    {
        private static readonly object Sync = new object();
        private readonly string _path;

        public IniFile(string path)
        {
            _path = path;
        }

        public string ReadString(string section, string key, string defaultValue, string encoding = "UTF-8")
        {
            lock (Sync)
            {
                List<string> lines = Load(encoding);
                int index = FindKey(lines, section, key);
                return index < 0 ? defaultValue : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
            }
        }

        public int ReadInteger(string section, string key, int defaultValue, string encoding = "UTF-8")
        {
            int value;
            return int.TryParse(ReadString(section, key, null, encoding), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public double ReadDouble(string section, string key, double defaultValue, string encoding = "UTF-8")
        {
            double value;
            return double.TryParse(ReadString(section, key, null, encoding), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        /// <summary>"true"/"false" in any case, or "1"/"0"; defaultValue otherwise.</summary>
        public bool ReadBool(string section, string key, bool defaultValue, string encoding = "UTF-8")
        {
            string text = ReadString(section, key, null, encoding);
            bool value;
            if (bool.TryParse(text, out value)) return value;
            if (text == "1") return true;
            if (text == "0") return false;
            return defaultValue;
        }

        public void WriteString(string section, string key, string value, string encoding = "UTF-8")
        {
            lock (Sync)
            {
                List<string> lines = Load(encoding);
                string line = key + "=" + (value ?? "");
                int index = FindKey(lines, section, key);
                if (index >= 0)
                {
                    lines[index] = line;
                }
                else
                {
                    int sectionIndex = FindSection(lines, section);
                    if (sectionIndex < 0)
                    {
                        lines.Add("[" + section + "]");
                        lines.Add(line);
                    }
                    else
                    {
                        int end = sectionIndex + 1;
                        while (end < lines.Count && !IsSection(lines[end])) end++;
                        while (end > sectionIndex + 1 && lines[end - 1].Trim().Length == 0) end--;
                        lines.Insert(end, line);
                    }
                }
                string dir = Path.GetDirectoryName(Path.GetFullPath(_path));
                Directory.CreateDirectory(dir);
                File.WriteAllLines(_path, lines, GetEncoding(encoding));
            }
        }

        public void WriteInteger(string section, string key, int value, string encoding = "UTF-8")
        {
            WriteString(section, key, value.ToString(CultureInfo.InvariantCulture), encoding);
        }

        public void WriteDouble(string section, string key, double value, string encoding = "UTF-8")
        {
            WriteString(section, key, value.ToString("R", CultureInfo.InvariantCulture), encoding);
        }

        public void WriteBool(string section, string key, bool value, string encoding = "UTF-8")
        {
            WriteString(section, key, value ? "true" : "false", encoding);
        }

        private List<string> Load(string encoding)
        {
            return File.Exists(_path) ? new List<string>(File.ReadAllLines(_path, GetEncoding(encoding))) : new List<string>();
        }

        private static Encoding GetEncoding(string name)
        {
            return string.IsNullOrEmpty(name) || name.Equals("UTF-8", StringComparison.OrdinalIgnoreCase)
                ? new UTF8Encoding(false) : Encoding.GetEncoding(name);
        }

        private static bool IsSection(string line)
        {
            string t = line.Trim();
            return t.StartsWith("[") && t.EndsWith("]");
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
                if (IsSection(lines[i]) && lines[i].Trim().Trim('[', ']').Trim().Equals(section, StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            int start = FindSection(lines, section);
            if (start < 0) return -1;
            for (int i = start + 1; i < lines.Count && !IsSection(lines[i]); i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && !lines[i].TrimStart().StartsWith(";") && lines[i].Substring(0, eq).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
