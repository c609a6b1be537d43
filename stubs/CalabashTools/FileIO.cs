// Stands in for CalabashTools.FileIO of the maker's CalabashTools library: file and folder work, zip (DotNetZip) and the file dialogs (WinForms, loaded only when a dialog opens).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;

namespace CalabashTools
{
    public static class FileIO
    {
        private static readonly Encoding Utf8Bom = new UTF8Encoding(true);
        private static readonly Encoding Utf8NoBom = new UTF8Encoding(false);

        public static bool ExistFile(string path)
        {
            return !string.IsNullOrEmpty(path) && File.Exists(path);
        }

        public static bool ExistFolder(string path)
        {
            return !string.IsNullOrEmpty(path) && Directory.Exists(path);
        }

        public static void CreateFolder(string path)
        {
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
        }

        /// <summary>Creates an empty file (and its folder) when it does not exist yet.</summary>
        public static void CreateFile(string path)
        {
            if (File.Exists(path)) return;
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir)) CreateFolder(dir);
            File.Create(path).Dispose();
        }

        /// <summary>Writes text as UTF-8 with BOM; append adds it at the end instead of replacing the file.</summary>
        public static void Write2File(string path, string text, bool append = false)
        {
            WriteText(path, text, append, Utf8Bom);
        }

        public static void Write2FileNoBom(string path, string text, bool append = false)
        {
            WriteText(path, text, append, Utf8NoBom);
        }

        public static void Write2FileAppend(string path, StringBuilder builder, bool encrypted = false)
        {
            WriteText(path, builder.ToString(), true, Utf8Bom);
        }

        private static void WriteText(string path, string text, bool append, Encoding encoding)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir)) CreateFolder(dir);
            using (var stream = new FileStream(path, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            using (var writer = new StreamWriter(stream, encoding))
                writer.Write(text ?? "");
        }

        /// <summary>The file's text (its BOM decides the encoding, UTF-8 otherwise); "" when it does not exist.
        /// Texts are stored plain, so encrypted changes nothing.</summary>
        public static string ReadFromFile(string path, bool encrypted = false)
        {
            if (!ExistFile(path)) return "";
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream, Utf8NoBom, true))
                return reader.ReadToEnd();
        }

        public static string ReadFromFile2(string path, bool encrypted = false)
        {
            return ReadFromFile(path, encrypted);
        }

        public static byte[] Read(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var bytes = new byte[stream.Length];
                int read = 0;
                while (read < bytes.Length)
                {
                    int n = stream.Read(bytes, read, bytes.Length - read);
                    if (n == 0) break;
                    read += n;
                }
                return bytes;
            }
        }

        public static List<string> ReadLines(string path)
        {
            return ExistFile(path) ? File.ReadAllLines(path).ToList() : new List<string>();
        }

        public static void DeleteFile(string path)
        {
            if (!ExistFile(path)) return;
            File.SetAttributes(path, FileAttributes.Normal);
            File.Delete(path);
        }

        /// <summary>Deletes the files of a folder (not its subfolders) whose name contains the given text.</summary>
        public static void DeleteFileByName(string folder, string name)
        {
            if (!ExistFolder(folder)) return;
            foreach (var file in new DirectoryInfo(folder).GetFiles())
                if (file.Name.Contains(name)) DeleteFile(file.FullName);
        }

        public static void RenameFile(string path, string newName)
        {
            string target = Path.Combine(Path.GetDirectoryName(path), newName);
            DeleteFile(target);
            File.Move(path, target);
        }

        public static void CopyFile2(string source, string dest)
        {
            string dir = Path.GetDirectoryName(dest);
            if (!string.IsNullOrEmpty(dir)) CreateFolder(dir);
            File.Copy(source, dest, true);
        }

        /// <summary>Deletes the folder with all it holds.</summary>
        public static void DeleteDirectory(string path)
        {
            if (!ExistFolder(path)) return;
            foreach (var file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(path, true);
        }

        /// <summary>Deletes the subfolder name of path.</summary>
        public static void DeleteDirectory(string path, string name)
        {
            DeleteDirectory(Path.Combine(path, name));
        }

        /// <summary>As DeleteDirectory; false when the folder could not be deleted.</summary>
        public static bool DeleteDirectory2(string path)
        {
            try
            {
                DeleteDirectory(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Empties a folder: deletes its files and subfolders, keeps the folder.</summary>
        public static void DelectDirChild(string path)
        {
            DelectDirChild2(path, null);
        }

        /// <summary>Empties a folder except the entries named (by full path or by name) in keep.</summary>
        public static void DelectDirChild2(string path, List<string> keep)
        {
            if (!ExistFolder(path)) return;
            var dir = new DirectoryInfo(path);
            foreach (var file in dir.GetFiles())
            {
                if (Listed(keep, file)) continue;
                try { DeleteFile(file.FullName); } catch (Exception) { }
            }
            foreach (var sub in dir.GetDirectories())
            {
                if (Listed(keep, sub)) continue;
                try { DeleteDirectory(sub.FullName); } catch (Exception) { }
            }
        }

        private static bool Listed(List<string> list, FileSystemInfo entry)
        {
            return list != null && list.Any(x => x != null && (x == entry.Name
                || string.Equals(Path.GetFullPath(x).TrimEnd(Path.DirectorySeparatorChar), entry.FullName.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>Files directly in the folder.</summary>
        public static FileInfo[] ListSubFiles(string path)
        {
            return ExistFolder(path) ? new DirectoryInfo(path).GetFiles() : new FileInfo[0];
        }

        /// <summary>Files in the folder and all its subfolders (callers take them as a list or as an array).</summary>
        public static FileInfoList ListAllFiles(string path)
        {
            var list = new FileInfoList();
            if (ExistFolder(path)) list.AddRange(new DirectoryInfo(path).GetFiles("*", SearchOption.AllDirectories));
            return list;
        }

        public class FileInfoList : List<FileInfo>
        {
            public static implicit operator FileInfo[](FileInfoList list)
            {
                return list.ToArray();
            }
        }

        /// <summary>Direct subfolders of the folder.</summary>
        public static DirectoryInfo[] GetAllSubFolder(string path)
        {
            return ExistFolder(path) ? new DirectoryInfo(path).GetDirectories() : new DirectoryInfo[0];
        }

        /// <summary>Adds the full paths of the folder's direct subfolders to folders.</summary>
        public static void GetAllSubFolder(string path, ref IList<string> folders)
        {
            foreach (var dir in GetAllSubFolder(path)) folders.Add(dir.FullName);
        }

        /// <summary>Copies a folder with all it holds into dest; overwrite replaces files already there.</summary>
        public static bool CopyFolderWhole2(string source, string dest, bool overwrite)
        {
            return CopyFolderPart(source, dest, null, overwrite);
        }

        /// <summary>Copies a folder into dest, leaving out the entries named (by full path or by name) in skip.</summary>
        public static bool CopyFolderPart(string source, string dest, List<string> skip, bool overwrite)
        {
            try
            {
                CreateFolder(dest);
                foreach (var file in new DirectoryInfo(source).GetFiles())
                {
                    if (Listed(skip, file)) continue;
                    string target = Path.Combine(dest, file.Name);
                    if (overwrite || !File.Exists(target)) file.CopyTo(target, true);
                }
                foreach (var sub in new DirectoryInfo(source).GetDirectories())
                {
                    if (Listed(skip, sub)) continue;
                    CopyFolderPart(sub.FullName, Path.Combine(dest, sub.Name), skip, overwrite);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Packs a folder (or one file) into a zip file.</summary>
        public static bool Zip(string source, string zipFile)
        {
            try
            {
                using (var zip = new ZipFile(Encoding.UTF8))
                {
                    if (Directory.Exists(source)) zip.AddDirectory(source);
                    else zip.AddFile(source, "");
                    zip.Save(zipFile);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Unpacks a zip file into a folder, replacing files already there; deleteZip removes the zip afterwards.</summary>
        public static bool UnZip(string zipFile, string targetDir, bool deleteZip = false)
        {
            try
            {
                CreateFolder(targetDir);
                using (var zip = ZipFile.Read(zipFile))
                    zip.ExtractAll(targetDir, ExtractExistingFileAction.OverwriteSilently);
                if (deleteZip) DeleteFile(zipFile);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string ReadExeVersion(string path)
        {
            return ExistFile(path) ? FileVersionInfo.GetVersionInfo(path).FileVersion : "";
        }

        /// <summary>True when the folder exists and a file can be written and deleted in it.</summary>
        public static bool IsSecurityAccessFolder(string path)
        {
            try
            {
                if (!ExistFolder(path)) return false;
                string probe = Path.Combine(path, Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Lets the user pick a folder, starting at selectedPath; the old path when cancelled.</summary>
        public static string BrowseFolder(string selectedPath)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (ExistFolder(selectedPath)) dialog.SelectedPath = selectedPath;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : selectedPath;
            }
        }

        /// <summary>Paths of the files the user picks; null when cancelled.</summary>
        public static string[] GetOpenFileDialogReturnFileFullName(bool multiselect)
        {
            string[] files = OpenFiles("All files|*.*", multiselect);
            return files.Length > 0 ? files : null;
        }

        public static string[] GetOpenZipFileDialogReturnFileFullName(bool multiselect)
        {
            return OpenFiles("Zip|*.zip", multiselect);
        }

        /// <summary>Text of a .txt or .json file the user picks; "" when cancelled.</summary>
        public static string GetImportTxtAndJson()
        {
            string[] files = OpenFiles("Text|*.txt;*.json", false);
            return files.Length > 0 ? ReadFromFile(files[0]) : "";
        }

        /// <summary>Text of a .txt file the user picks; "" when cancelled.</summary>
        public static string GetImportTxt()
        {
            string[] files = OpenFiles("Text|*.txt", false);
            return files.Length > 0 ? ReadFromFile(files[0]) : "";
        }

        /// <summary>Saves text to a .txt file the user picks; false when cancelled.</summary>
        public static bool ExportTxt(string text)
        {
            using (var dialog = new SaveFileDialog { Filter = "Text|*.txt" })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return false;
                Write2File(dialog.FileName, text);
                return true;
            }
        }

        private static string[] OpenFiles(string filter, bool multiselect)
        {
            using (var dialog = new OpenFileDialog { Filter = filter, Multiselect = multiselect })
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileNames : new string[0];
        }
    }
}
