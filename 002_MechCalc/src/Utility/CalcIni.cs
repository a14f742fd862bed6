/*
 * Reads Mechcalc.ini from the folder given by PathEx.BaseDirectory into a case-insensitive table
 * of section → key → value, all during construction. It serves per-type layer, color, linetype and
 * lineweight strings from sections named "Type" followed by the number. Any missing section or key
 * yields an empty string, never null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Mechcalc.Utility
{
    /// <summary>作図設定ファイル(Mechcalc.ini)の読み込み</summary>
    internal class CalcIni
    {
        /// <summary>設定ファイル名（Mechcalc.dllと同じフォルダ）</summary>
        public const string FileName = "Mechcalc.ini";

        /// <summary>セクション名 → (キー → 値)</summary>
        private readonly Dictionary<string, Dictionary<string, string>> _sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>非表示にする画層（領域検索時）</summary>
        public List<string> DisableLayers { get; private set; }

        public CalcIni()
        {
            Dictionary<string, string> section = null;
            // File.ReadAllLines throws when the file is absent, so constructing this object fails
            // without it.
            foreach (var raw in File.ReadAllLines(Path.Combine(PathEx.BaseDirectory(), FileName)))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    var name = line.Substring(1, line.Length - 2).Trim();
                    // A repeated section header reuses the earlier dictionary. Keys merge and
                    // later values overwrite earlier ones.
                    if (!_sections.TryGetValue(name, out section))
                    {
                        section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        _sections.Add(name, section);
                    }
                    continue;
                }
                var eq = line.IndexOf('=');
                // Pairs before the first header, and lines without '=', are dropped.
                if (section == null || eq < 0)
                {
                    continue;
                }
                // Only the first '=' splits the line, so the value may itself contain '='.
                section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }

            // "A, B,,C" gives [A, B, C]. A missing key gives an empty list.
            DisableLayers = GetValue("Disable", "Layers")
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(a => a.Trim())
                .Where(a => a.Length > 0)
                .ToList();
        }

        /// <summary>画層名</summary>
        public string GetLayer(int type)
        {
            // GetLayer(3) reads the Layer key of section Type3.
            return GetValue("Type" + type, "Layer");
        }

        /// <summary>色（2文字目が種類: 0 ByLayer, 1 ByBlock, 2 RGB, 3 色番号）</summary>
        public string GetColor(int type)
        {
            return GetValue("Type" + type, "Color");
        }

        /// <summary>線種名</summary>
        public string GetLType(int type)
        {
            return GetValue("Type" + type, "LType");
        }

        /// <summary>線の太さ（LineWeightの列挙名）</summary>
        public string GetLWeight(int type)
        {
            return GetValue("Type" + type, "LWeight");
        }

        /// <summary>値取得（無ければ空文字）</summary>
        private string GetValue(string sectionName, string key)
        {
            Dictionary<string, string> section;
            string value;
            if (_sections.TryGetValue(sectionName, out section) && section.TryGetValue(key, out value))
            {
                return value;
            }
            return string.Empty;
        }
    }
}
