/*
 * Reads and rewrites a plain-text settings file line by line, opening the file again on every
 * call, so nothing is cached between reads and writes. Section names and keys match ignoring case
 * and surrounding blanks. A missing file reads as empty, and the first write creates it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ValdeFen
{
    /// <summary>
    /// A settings file of [section] headers and key=value lines, shared by every user of the
    /// machine (App.inifile).
    /// </summary>
    public class IniFile
    {
        private readonly string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        /// <summary>The value of key in section, or "" when either is missing.</summary>
        public string ReadValue(string section, string key)
        {
            if (!File.Exists(path))
                return "";
            string current = null;
            // Each read scans the whole file. A later header with the same section name is matched
            // again, so its keys count too, and the first matching key wins.
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                // A trimmed line in brackets starts a new section. Lines before the first header,
                // while current is still null, belong to no section and never match.
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2);
                else if (current != null && string.Equals(current, section, StringComparison.OrdinalIgnoreCase))
                {
                    int eq = line.IndexOf('=');
                    // eq > 0 skips lines with no '=' and lines that begin with one. Example: the
                    // line "  Lang = ko " under [Setup] gives "ko" for key "lang".
                    if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return line.Substring(eq + 1).Trim();
                }
            }
            return "";
        }

        /// <summary>Sets key in section, adding either where missing; the other lines stay.</summary>
        public void WriteValue(string section, string key, string value)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            // end is where a new key goes: the line of the next header after section, or the end
            // of the file.
            int sectionAt = -1, end = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (!(line.StartsWith("[") && line.EndsWith("]")))
                {
                    int eq = line.IndexOf('=');
                    // A key only matches once section's header has been seen, so the same key
                    // under an earlier section is left alone. The rewritten line loses its old
                    // spacing.
                    if (sectionAt >= 0 && eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = key + "=" + value;
                        File.WriteAllLines(path, lines);
                        return;
                    }
                }
                else if (sectionAt >= 0)
                {
                    // The next header closes section without the key being found, so the key is
                    // inserted just before that header.
                    end = i;
                    break;
                }
                else if (string.Equals(line.Substring(1, line.Length - 2), section, StringComparison.OrdinalIgnoreCase))
                    sectionAt = i;
            }
            // The section is absent, so its header is appended and the key goes straight after it.
            if (sectionAt < 0)
            {
                lines.Add("[" + section + "]");
                end = lines.Count;
            }
            lines.Insert(end, key + "=" + value);
            File.WriteAllLines(path, lines);
        }
    }
}
