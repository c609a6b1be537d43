// Stand-in for CalabashFont.ColorMapping (maker's library, not shipped): remembers where the
// cursor of the colour-pick plate stood for each colour code, kept in a JSON file.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace CalabashFont
{
    public class ColorMapping
    {
        private static ColorMapping _instance;
        private static readonly string FilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CalabashFont", "ColorMapping.json");

        public Dictionary<string, Thickness> _Dic;

        public static ColorMapping Instance()
        {
            if (_instance == null)
            {
                _instance = new ColorMapping();
                try
                {
                    if (File.Exists(FilePath))
                        _instance._Dic = JsonConvert.DeserializeObject<Dictionary<string, Thickness>>(File.ReadAllText(FilePath));
                }
                catch (Exception)
                {
                }
                if (_instance._Dic == null)
                    _instance._Dic = new Dictionary<string, Thickness>();
            }
            return _instance;
        }

        public void AddDic(string colorCode, Thickness margin)
        {
            if (string.IsNullOrEmpty(colorCode))
                return;
            if (_Dic == null)
                _Dic = new Dictionary<string, Thickness>();
            _Dic[colorCode] = margin;
        }

        public void SaveDic()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(_Dic));
            }
            catch (Exception)
            {
            }
        }
    }
}
