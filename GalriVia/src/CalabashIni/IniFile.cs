using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CalabashIni
{
    /// <summary>
    /// INI 文件读写（托管实现）：[section] 下的 key=value
    /// </summary>
    public class IniFile
    {
        private readonly string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        public string ReadString(string section, string key, string def, string encoding)
        {
            if (!File.Exists(path))
            {
                return def;
            }
            string current = null;
            foreach (string raw in File.ReadAllLines(path, Encoding.GetEncoding(encoding)))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                }
                else if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return line.Substring(eq + 1).Trim();
                    }
                }
            }
            return def;
        }

        public void WriteString(string section, string key, string value, string encoding)
        {
            Encoding enc = Encoding.GetEncoding(encoding);
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, enc)) : new List<string>();
            string current = null;
            int sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase))
                    {
                        sectionEnd = i + 1;
                    }
                }
                else if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = key + "=" + value;
                        File.WriteAllLines(path, lines, enc);
                        return;
                    }
                    if (line.Length > 0)
                    {
                        sectionEnd = i + 1;
                    }
                }
            }
            if (sectionEnd < 0)
            {
                lines.Add("[" + section + "]");
                sectionEnd = lines.Count;
            }
            lines.Insert(sectionEnd, key + "=" + value);
            File.WriteAllLines(path, lines, enc);
        }

        public int ReadInteger(string section, string key, int def, string encoding)
        {
            int value;
            return int.TryParse(ReadString(section, key, "", encoding), out value) ? value : def;
        }

        public void WriteInteger(string section, string key, int value, string encoding)
        {
            WriteString(section, key, value.ToString(), encoding);
        }
    }
}
