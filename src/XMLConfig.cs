/*
 * Keeps key/value pairs in memory and loads them from, or saves them to, one XML file whose root
 * holds add elements with key and value attributes. Reading merges the file's entries into
 * whatever is already set. A key keeps the position where it was first added, so saving writes
 * keys in first-insertion order, each preceded by its optional comment. Saving overwrites the
 * whole file and creates its folder first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace PdfSigner
{
    /// <summary>
    /// A plain XML file of key/value pairs: &lt;configuration&gt;&lt;add key="..." value="..." /&gt;&lt;/configuration&gt;.
    /// </summary>
    internal class XMLConfig
    {
        private readonly string _path;
        /// <summary>
        /// Gives the save order. A key enters this list only when _values lacks it, so each key
        /// appears once, and re-setting a key never moves it.
        /// </summary>
        private readonly List<string> _keys = new List<string>();
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        /// <summary>
        /// Comments are never read back from the file, so a file that is read and saved again loses
        /// its comments unless they are set again.
        /// </summary>
        private readonly Dictionary<string, string> _comments = new Dictionary<string, string>();

        public XMLConfig(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Reads every key of the file. A missing or unreadable file throws.
        /// </summary>
        public void ReadConfiguration()
        {
            XmlDocument document = new XmlDocument();
            document.Load(_path);
            // Only direct add children of the root are taken. If a key appears twice in the file,
            // the later value wins, because SetConfigValue overwrites it.
            foreach (XmlElement element in document.DocumentElement.SelectNodes("add"))
            {
                SetConfigValue(element.GetAttribute("key"), element.GetAttribute("value"));
            }
        }

        /// <summary>
        /// Returns the value of the key; a key that is not in the file throws.
        /// </summary>
        public string GetConfigValue(string key)
        {
            string value;
            if (!_values.TryGetValue(key, out value))
            {
                throw new KeyNotFoundException("The key " + key + " is not in the configuration file.");
            }
            return value;
        }

        public void SetConfigValue(string key, string value)
        {
            SetConfigValue(key, value, null);
        }

        public void SetConfigValue(string key, string value, string comment)
        {
            if (!_values.ContainsKey(key))
            {
                _keys.Add(key);
            }
            // A null value is stored as empty, so GetConfigValue never returns null and
            // WriteAttributeString always gets a string.
            _values[key] = value ?? string.Empty;
            // A null or empty comment leaves any earlier comment for the key in place.
            if (!string.IsNullOrEmpty(comment))
            {
                _comments[key] = comment;
            }
        }

        /// <summary>
        /// Writes every key to the file, replacing it.
        /// </summary>
        public void SaveConfigFile(string title)
        {
            // GetFullPath makes a bare file name resolve against the current directory. Without
            // it, GetDirectoryName would return an empty string and CreateDirectory would throw.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(_path, settings))
            {
                // The padding spaces keep a title that ends in a dash legal, since XmlWriter
                // rejects comment text that ends with a dash; a title containing two dashes in a
                // row still throws.
                writer.WriteComment(" " + title + " ");
                writer.WriteStartElement("configuration");
                foreach (string key in _keys)
                {
                    string comment;
                    if (_comments.TryGetValue(key, out comment))
                    {
                        writer.WriteComment(" " + comment + " ");
                    }
                    writer.WriteStartElement("add");
                    writer.WriteAttributeString("key", key);
                    writer.WriteAttributeString("value", _values[key]);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }
    }
}
