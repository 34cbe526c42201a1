using GalriVia;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace CalabashDialogV2.BLL
{
    /// <summary>
    /// 拾色器：颜色代码 → 调色盘游标位置（Margin），保存在 ColorMapping.json
    /// </summary>
    public class ColorMapping
    {
        private static readonly string FOLDER = Path.Combine(DirectoryBLL.GetApplicationDataFolder(), "Calabash", "DanmuPro");
        private static readonly string PATH = Path.Combine(FOLDER, "ColorMapping.json");
        private static ColorMapping _instance;

        public Dictionary<string, Thickness> _Dic;

        public static ColorMapping Instance()
        {
            if (_instance == null)
            {
                _instance = new ColorMapping();
                _instance._Dic = SerializeJson<Dictionary<string, Thickness>>.Instance(FileIO.ReadFromFile(PATH, false));
            }
            return _instance;
        }

        public void AddDic(string colorCode, Thickness margin)
        {
            if (_Dic == null)
            {
                _Dic = new Dictionary<string, Thickness>();
            }
            _Dic[colorCode] = margin;
        }

        public void SaveDic()
        {
            DirectoryBLL.CreateFolder(FOLDER, FileAttributes.Normal);
            FileIO.Write2File(PATH, SerializeJson<Dictionary<string, Thickness>>.ConvertJson(_Dic), false);
        }
    }
}
