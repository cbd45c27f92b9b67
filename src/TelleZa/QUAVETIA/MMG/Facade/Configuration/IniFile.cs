using System;
using System.Collections.Generic;
using System.IO;

namespace TelleZa.QUAVETIA.MMG.Facade.Configuration
{
    /// <summary>
    /// Lettura e scrittura di file .ini ([sezione] e chiave=valore; nomi senza distinzione tra
    /// maiuscole e minuscole)
    /// </summary>
    public class IniFile
    {
        public string path;

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        /// <summary>
        /// Write Data to the INI File, creating the file and the section when missing
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();

            int sectionLine = FindSection(lines, Section);
            if (sectionLine < 0)
            {
                lines.Add("[" + Section + "]");
                lines.Add(Key + "=" + Value);
            }
            else
            {
                int keyLine = FindKey(lines, sectionLine, Key);
                if (keyLine >= 0)
                    lines[keyLine] = Key + "=" + Value;
                else
                    lines.Insert(sectionLine + 1, Key + "=" + Value);
            }

            File.WriteAllLines(path, lines.ToArray());
        }

        /// <summary>
        /// Read Data Value From the Ini File; empty when the file, the section or the key is missing
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            if (!File.Exists(path))
                return string.Empty;

            List<string> lines = new List<string>(File.ReadAllLines(path));

            int keyLine = FindKey(lines, FindSection(lines, Section), Key);
            if (keyLine < 0)
                return string.Empty;

            string line = lines[keyLine];
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (string.Equals(lines[i].Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        private static int FindKey(List<string> lines, int sectionLine, string key)
        {
            if (sectionLine < 0)
                return -1;

            for (int i = sectionLine + 1; i < lines.Count && !lines[i].Trim().StartsWith("["); i++)
            {
                int equals = lines[i].IndexOf('=');
                if (equals > 0 && string.Equals(lines[i].Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
