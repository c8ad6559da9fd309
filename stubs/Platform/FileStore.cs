// Stand-in for the agent-desktop platform's databases and session store: every platform stand-in in
// stubs/Platform keeps its data in plain files under one folder (README, "The file store"). The folder
// is FileStore.Folder when set (tests set it), else the "Data Source" of the connection string.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;

namespace Stubs.Platform
{
    /// <summary>
    /// The folder of the file store, and the key=value files kept in it.
    /// </summary>
    public static class FileStore
    {
        /// <summary>
        /// When set, every platform stand-in uses this folder, whatever the connection strings say.
        /// A leading "~/" is the site root.
        /// </summary>
        public static string Folder { get; set; }

        /// <summary>
        /// Format of the dates written to the store.
        /// </summary>
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// The store folder of the connection string with this name in the configuration.
        /// </summary>
        internal static string Named(string connectionStringName)
        {
            if (Folder != null) return MapPath(Folder);
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[connectionStringName];
            if (settings == null)
                throw new InvalidOperationException("No connection string named " + connectionStringName + " and no FileStore.Folder.");
            return Of(settings.ConnectionString);
        }

        /// <summary>
        /// The store folder of a connection string: its "Data Source".
        /// </summary>
        internal static string Of(string connectionString)
        {
            if (Folder != null) return MapPath(Folder);
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object source;
            if (!builder.TryGetValue("Data Source", out source))
                throw new InvalidOperationException("The connection string names no Data Source folder.");
            return MapPath(Convert.ToString(source));
        }

        /// <summary>
        /// Maps a path to the file system: "~/" and relative paths start at the site root.
        /// </summary>
        internal static string MapPath(string path)
        {
            string root = HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory;
            if (path.StartsWith("~"))
                path = path.Substring(1).TrimStart('/', '\\');
            return Path.Combine(root, path);
        }

        /// <summary>
        /// Reads a key=value file; null when the file does not exist. Keys ignore case; empty lines
        /// and lines starting with # are skipped.
        /// </summary>
        internal static Dictionary<string, string> Read(string path)
        {
            if (!File.Exists(path)) return null;
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                int equals = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || equals < 0) continue;
                values[line.Substring(0, equals).Trim()] = Unescape(line.Substring(equals + 1));
            }
            return values;
        }

        /// <summary>
        /// Writes a key=value file, creating its folder; null values are left out.
        /// </summary>
        internal static void Write(string path, IEnumerable<KeyValuePair<string, string>> values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, values.Where(v => v.Value != null).Select(v => v.Key + "=" + Escape(v.Value)), new UTF8Encoding(false));
        }

        /// <summary>
        /// Sets one key of a key=value file, keeping the others.
        /// </summary>
        internal static void Set(string path, string key, string value)
        {
            Dictionary<string, string> values = Read(path) ?? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            values[key] = value;
            Write(path, values);
        }

        /// <summary>
        /// The next free id among the files of a folder named "&lt;id&gt;.…".
        /// </summary>
        internal static long NextId(string folder)
        {
            long id, max = 0;
            if (Directory.Exists(folder))
                foreach (string file in Directory.GetFiles(folder))
                    if (long.TryParse(Path.GetFileName(file).Split('.')[0], out id) && id > max) max = id;
            return max + 1;
        }

        internal static long ToLong(string value)
        {
            long result;
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        internal static DateTime ToDate(string value)
        {
            DateTime result;
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : DateTime.MinValue;
        }

        internal static string FromDate(DateTime value)
        {
            return value.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Keeps a value for the current request, so that every caller in one request shares it;
        /// without an HttpContext it is loaded on each call.
        /// </summary>
        internal static T PerRequest<T>(string key, Func<T> load) where T : class
        {
            System.Collections.IDictionary items = HttpContext.Current == null ? null : HttpContext.Current.Items;
            if (items == null) return load();
            key = typeof(FileStore).FullName + ":" + key;
            if (!items.Contains(key)) items[key] = load();
            return (T)items[key];
        }

        // A value keeps to one line: backslash, line feed and carriage return are written as \\, \n, \r.
        private static string Escape(string value)
        {
            return value.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string value)
        {
            StringBuilder text = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c == '\\' && i + 1 < value.Length)
                {
                    char next = value[++i];
                    text.Append(next == 'n' ? '\n' : next == 'r' ? '\r' : next);
                }
                else text.Append(c);
            }
            return text.ToString();
        }
    }
}
