using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PdfSigner
{
    /// <summary>
    /// The CSV file that maps file name prefixes to e-mail addresses:
    /// FileNamePrefix,EmailAddress,Comments, with fields optionally in double quotes.
    /// </summary>
    internal static class CsvHelper
    {
        private static List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Reads and keeps the entries of the file, skipping the header; returns how many there are.
        /// </summary>
        public static int ReadCsvFile(string path)
        {
            List<KeyValuePair<string, string>> read = new List<KeyValuePair<string, string>>();
            foreach (string line in File.ReadAllLines(path))
            {
                List<string> fields = splitLine(line);
                if (fields.Count < 2 || string.IsNullOrEmpty(fields[0]) || fields[0] == "FileNamePrefix")
                {
                    continue;
                }
                read.Add(new KeyValuePair<string, string>(fields[0], fields[1]));
            }
            entries = read;
            return entries.Count;
        }

        /// <summary>
        /// Returns the address of the first entry whose prefix starts the file name, ignoring case; null when none does.
        /// </summary>
        public static string GetEmailAddress(string fileName)
        {
            foreach (KeyValuePair<string, string> entry in entries)
            {
                if (fileName.StartsWith(entry.Key, StringComparison.OrdinalIgnoreCase))
                {
                    return entry.Value;
                }
            }
            return null;
        }

        private static List<string> splitLine(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == ',' && !quoted)
                {
                    fields.Add(field.ToString().Trim());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }
            fields.Add(field.ToString().Trim());
            return fields;
        }
    }
}
