using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Utility
{
    /// <summary>
    /// 程序设置, 保存在工作目录的 SystemConfig.xml 中, 写入后立即生效
    /// </summary>
    public class SystemConfig
    {
        private const string ConfigFile = "SystemConfig.xml";
        private static readonly object configLock = new object();

        /// <summary>
        /// 工作目录: 当前程序所在的目录
        /// </summary>
        public static string GetWorkDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        public static string GetConfigData(string key, string defValue)
        {
            // The file is reloaded on every read, so the next call sees what WriteConfigData
            // wrote. The lock only orders threads of this process.
            lock (configLock)
            {
                XmlElement item = findItem(load(), key);
                // An entry without a value attribute gives "", not defValue.
                return item == null ? defValue : item.GetAttribute("value");
            }
        }

        public static bool GetConfigData(string key, bool defValue)
        {
            bool value;
            // Only "true" or "false" in any case parse. Any other stored text, multi-line text for
            // example, gives defValue.
            return bool.TryParse(GetConfigData(key, defValue.ToString()), out value) ? value : defValue;
        }

        public static void WriteConfigData(string key, string value)
        {
            lock (configLock)
            {
                XmlDocument doc = load();
                XmlElement item = findItem(doc, key);
                // A key not yet present is appended. With no file, load gave a bare appSettings
                // root, so the first write creates the file.
                if (item == null)
                {
                    item = doc.CreateElement("add");
                    item.SetAttribute("key", key);
                    doc.DocumentElement.AppendChild(item);
                }
                item.SetAttribute("value", value);
                //换行和制表符写成字符引用, 读回时原样保留
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                // UTF-8 without a byte order mark.
                settings.Encoding = new UTF8Encoding(false);
                settings.NewLineHandling = NewLineHandling.Entitize;
                using (XmlWriter writer = XmlWriter.Create(configPath(), settings))
                {
                    doc.Save(writer);
                }
            }
        }

        private static string configPath()
        {
            // Relative to the program's base directory, not the current directory.
            return Path.Combine(GetWorkDirectory(), ConfigFile);
        }

        private static XmlDocument load()
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(configPath()))
                doc.Load(configPath());
            else
                doc.AppendChild(doc.CreateElement("appSettings"));
            return doc;
        }

        private static XmlElement findItem(XmlDocument doc, string key)
        {
            // Keys match case-sensitively and the first match wins, so later duplicates are never
            // read or updated.
            foreach (XmlElement item in doc.DocumentElement.GetElementsByTagName("add"))
            {
                if (item.GetAttribute("key") == key)
                    return item;
            }
            return null;
        }
    }
}
