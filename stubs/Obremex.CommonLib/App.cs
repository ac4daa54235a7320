// Stand-in for the maker's shared library (Obremex.CommonLib.App): settings stores kept as files in
// the program's folder, the machine code and a log file. Only the members this program calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Obremex.CommonLib.App
{
    /// <summary>
    /// A key/value store kept in an XML file; getValue gives "" for a key it lacks.
    /// </summary>
    public class Config
    {
        private readonly string filepath;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public Config(string filename)
        {
            filepath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filename);
        }

        public void loadConfig()
        {
            lock (values)
            {
                values.Clear();
                if (System.IO.File.Exists(filepath))
                {
                    foreach (XElement item in XDocument.Load(filepath).Root.Elements("add"))
                    {
                        values[(string)item.Attribute("key")] = (string)item.Attribute("value");
                    }
                }
            }
        }

        public string getValue(string key)
        {
            lock (values)
            {
                string value;
                return values.TryGetValue(key, out value) && value != null ? value : "";
            }
        }

        /// <summary>
        /// Sets the value in memory; with saveNow the file is written at once.
        /// </summary>
        public bool setValue(string key, string value, bool saveNow)
        {
            lock (values)
            {
                values[key] = value;
            }
            return !saveNow || save(true);
        }

        /// <summary>
        /// Writes every value to the file. The flag is accepted as callers pass it; the file is
        /// always written whole.
        /// </summary>
        public bool save(bool flush)
        {
            try
            {
                XElement root;
                lock (values)
                {
                    root = new XElement("config", values.Select(v => new XElement("add", new XAttribute("key", v.Key), new XAttribute("value", v.Value ?? ""))));
                }
                new XDocument(root).Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                Log.OutputException(ex);
                return false;
            }
        }
    }

    public static class Global
    {
        public static readonly Config config = new Config("Config.xml");
        public static readonly Config license = new Config("License.xml");

        /// <summary>
        /// Identifies this machine: the 16-character MD5 of its name.
        /// </summary>
        public static string MachineCode
        {
            get { return Cryptography.MD5.Encrypt16(Environment.MachineName); }
        }
    }

    /// <summary>
    /// Appends timed lines to log.txt in the program's folder.
    /// </summary>
    public static class Log
    {
        private static readonly object fileLock = new object();

        public static void OutputInfo(string message)
        {
            Write("INFO", message);
        }

        public static void OutputError(string message)
        {
            Write("ERROR", message);
        }

        public static void OutputException(Exception ex)
        {
            Write("ERROR", ex.ToString());
        }

        private static void Write(string level, string message)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, level, message, Environment.NewLine);
            lock (fileLock)
            {
                System.IO.File.AppendAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"), line);
            }
        }
    }
}
