using GalriVia;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Danmu
{
    /// <summary>
    /// 点歌插件的公共方法（时间、文件、网络、设置ini）
    /// </summary>
    public static class Common
    {
        public static Random ran = new Random();

        public static string TEXT(string str)
        {
            return Encrypt.TEXT(str);
        }

        public static string HttpGetConnectToServer(string url)
        {
            return Network.HttpGetConnectToServer(url);
        }

        public static string HttpGetConnectToServerForQQ(string url)
        {
            return MusicProtocol.QQMusic.HttpGetConnectToServerForQQ(url);
        }

        /// <summary>
        /// Unix时间戳（秒）
        /// </summary>
        public static long GetTimeStamp()
        {
            return DateTimeBLL.CurrentSecondStamp();
        }

        /// <summary>
        /// Unix时间戳（毫秒）
        /// </summary>
        public static long GetTimeStamp2()
        {
            return DateTimeBLL.CurrentMillisStamp();
        }

        public static string GetTimeHHMMSS()
        {
            return DateTimeBLL.GetTimeHHMMSS();
        }

        public static string md5(string str)
        {
            return MD5String.md5(str);
        }

        public static string GetMD5HashFromFile(string fileName)
        {
            return GalriVia.MD5.Md5File2(fileName);
        }

        /// <summary>
        /// 是否全部为汉字
        /// </summary>
        public static bool CheckIsAllChineseString(string str)
        {
            return Regex.IsMatch(str, "^[\u4e00-\u9fa5]+$");
        }

        public static string readFromFile(string path, bool isDebug)
        {
            return FileIO.ReadFromFile(path, isDebug);
        }

        public static void write2File(string path, string content, bool isDebug)
        {
            FileIO.Write2File(path, content, isDebug);
        }

        public static void DeleteFile(string path)
        {
            FileIO.DeleteFile(path);
        }

        /// <summary>
        /// 去掉文件名中不允许的字符
        /// </summary>
        public static string getLegalChars(string str)
        {
            char[] illegal = Path.GetInvalidFileNameChars().Concat("\\/:*?\"<>|").ToArray();
            return new string(str.Where(c => !illegal.Contains(c)).ToArray());
        }

        /// <summary>
        /// 判断文本文件的编码
        /// </summary>
        public static Encoding GetFileEncodeType(string path)
        {
            byte[] b = File.ReadAllBytes(path);
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF)
            {
                return Encoding.UTF8;
            }
            if (b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE)
            {
                return Encoding.Unicode;
            }
            if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF)
            {
                return Encoding.BigEndianUnicode;
            }
            try
            {
                new UTF8Encoding(false, true).GetString(b);
                return Encoding.UTF8;
            }
            catch (DecoderFallbackException)
            {
                return Encoding.GetEncoding(936);
            }
        }

        public static void showError(Exception e)
        {
            MessageBox.Show(e.Message);
        }

        public static void showError(string msg)
        {
            MessageBox.Show(msg);
        }

        public static string qqNumber
        {
            get { return Contact.qqNumber; }
            set { Contact.qqNumber = value; }
        }

        public static string qqLink
        {
            get { return Contact.qqLink; }
            set { Contact.qqLink = value; }
        }

        /// <summary>
        /// 结束本程序
        /// </summary>
        public static void taskkill()
        {
            SysCtrl.KillSelf();
        }

        #region 设置ini
        public class IniFile : CalabashIni.IniFile
        {
            public IniFile(string path) : base(path)
            {
            }

            public string ReadString(string section, string key, string def)
            {
                return ReadString(section, key, def, TEXT("UTF-8"));
            }

            public void WriteString(string section, string key, string value)
            {
                WriteString(section, key, value, TEXT("UTF-8"));
            }

            public bool ReadBool(string section, string key, bool def)
            {
                bool value;
                return bool.TryParse(ReadString(section, key, ""), out value) ? value : def;
            }
        }

        public static IniFile ini;

        private const string FORM_SECTION = "form";

        public static void initIni(string folder, string fileName)
        {
            ini = new IniFile(Path.Combine(folder, fileName));
        }

        /// <summary>
        /// 将控件的值保存到ini（键为控件名）
        /// </summary>
        public static void SaveIniToForm(params Control[] controls)
        {
            foreach (Control c in controls)
            {
                string value;
                if (c is CheckBox)
                {
                    value = ((CheckBox)c).Checked.ToString();
                }
                else if (c is RadioButton)
                {
                    value = ((RadioButton)c).Checked.ToString();
                }
                else if (c is ComboBox)
                {
                    value = ((ComboBox)c).SelectedIndex.ToString();
                }
                else if (c is NumericUpDown)
                {
                    value = ((NumericUpDown)c).Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (c is Panel)
                {
                    value = c.BackColor.ToArgb().ToString();
                }
                else
                {
                    value = c.Text.Replace("\r", "").Replace("\n", "\\n");
                }
                ini.WriteString(FORM_SECTION, c.Name, value);
            }
        }

        /// <summary>
        /// 从ini读出控件的值（键为控件名，没有的键不改变控件）
        /// </summary>
        public static void LoadIniToForm(params Control[] controls)
        {
            foreach (Control c in controls)
            {
                string value = ini.ReadString(FORM_SECTION, c.Name, null);
                if (value == null)
                {
                    continue;
                }
                bool b;
                int i;
                decimal d;
                if (c is CheckBox)
                {
                    if (bool.TryParse(value, out b)) ((CheckBox)c).Checked = b;
                }
                else if (c is RadioButton)
                {
                    if (bool.TryParse(value, out b)) ((RadioButton)c).Checked = b;
                }
                else if (c is ComboBox)
                {
                    if (int.TryParse(value, out i) && i < ((ComboBox)c).Items.Count) ((ComboBox)c).SelectedIndex = i;
                }
                else if (c is NumericUpDown)
                {
                    NumericUpDown n = (NumericUpDown)c;
                    if (decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out d) && d >= n.Minimum && d <= n.Maximum) n.Value = d;
                }
                else if (c is Panel)
                {
                    if (int.TryParse(value, out i)) c.BackColor = Color.FromArgb(i);
                }
                else
                {
                    c.Text = value.Replace("\\n", Environment.NewLine);
                }
            }
        }
        #endregion
    }
}
