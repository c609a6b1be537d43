/*
 * Stores one boolean flag, Copyed, as JSON in a fixed file under the application data directory.
 * The constructor creates that file's folder. Save serializes the whole object to the file. The
 * parameterless Deserialize reads the file back and copies only Copyed onto this instance, leaving
 * it unchanged when the file is empty or does not parse.
 */
using CalabashTools;
using Calabash.Tools.Model.Serialize;

namespace DanmuPro.Model.Settings
{
    class ChromeCopyFlagModel : IJsonSerialize
    {
        public ChromeCopyFlagModel()
        {
            CreateFloder();
        }

        /// <summary>
        /// Built once per process; its folder part must match the one CreateFloder creates, since
        /// Save writes to this path.
        /// </summary>
        private static readonly string PATH = System.IO.Path.Combine(new string[] { DirectoryBLL.ApplicationDataDirectory
            , "Calabash", "DanmuPro", "ChromeCopy","CopyFlag.json" });


        private void CreateFloder()
        {
            DirectoryBLL.CreateFolder(System.IO.Path.Combine(DirectoryBLL.ApplicationDataDirectory
                ,"Calabash", "DanmuPro", "ChromeCopy"), System.IO.FileAttributes.Normal);
        }


        public bool Copyed
        {
            get; set;
        }



        public string Serialize()
        {
            return SerializeJson<ChromeCopyFlagModel>.ConvertJson(this);
        }


        public void Deserialize(string text)
        {
        }


        public void Deserialize()
        {
            // An empty result means there is no stored flag, so Copyed keeps its current value.
            string json = FileIO.ReadFromFile(PATH, false);
            if (string.IsNullOrEmpty(json))
            { return; }
            ChromeCopyFlagModel model = SerializeJson<ChromeCopyFlagModel>.Instance(json);
            if (model == null)
            { return; }
            Copyed = model.Copyed;
        }



        public void Save()
        {
            FileIO.Write2File(PATH, Serialize(), false);
        }
    }
}
