// Stand-in for the maker's server resources (JalveTix.EvolutionLibrary.ResourcesXX): the template,
// signature and attachment files are plain files under an app-relative folder (~/Resources/...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;

namespace JalveTix.EvolutionLibrary
{
    public static class ResourcesXX
    {
        /// <summary>
        /// Names, relative to the folder, of the files whose extension matches one of the extensions
        /// (separated by ',' or '|', '*' as wildcard). A missing folder gives an empty list.
        /// </summary>
        public static List<string> GetResourcesList(string resourcesUrl, string extensions, SearchOption option)
        {
            List<string> names = new List<string>();
            string folder = MapPath(resourcesUrl);
            if (!Directory.Exists(folder))
            {
                return names;
            }
            Regex[] patterns = (string.IsNullOrWhiteSpace(extensions) ? "*" : extensions)
                .Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(e => new Regex("^" + Regex.Escape(e.Trim().TrimStart('.')).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase))
                .ToArray();
            foreach (string file in Directory.GetFiles(folder, "*", option))
            {
                string extension = Path.GetExtension(file).TrimStart('.');
                if (patterns.Any(p => p.IsMatch(extension)))
                {
                    names.Add(file.Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                }
            }
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names;
        }

        /// <summary>
        /// Text of a resource; with an empty name, of the file that the url itself names.
        /// </summary>
        public static string GetResourceString(string resourcesUrl, string resourceName)
        {
            string path = ResourcePath(resourcesUrl, resourceName);
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        public static byte[] GetResource(string resourcesUrl, string resourceName)
        {
            string path = ResourcePath(resourcesUrl, resourceName);
            return File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }

        /// <summary>
        /// No tag syntax is known: the text is returned as it is.
        /// </summary>
        public static string ReplaceTags(string text)
        {
            return text;
        }

        /// <summary>
        /// Display name of a resource: its file name without folder and extension.
        /// </summary>
        public static string ReplaceResourceNameTags(string resourceName)
        {
            return Path.GetFileNameWithoutExtension(resourceName);
        }

        private static string ResourcePath(string resourcesUrl, string resourceName)
        {
            return Path.Combine(MapPath(resourcesUrl), resourceName ?? string.Empty);
        }

        // Outside a hosted site (tools, tests) an app-relative url is taken from the application's folder.
        private static string MapPath(string url)
        {
            if (!HostingEnvironment.IsHosted)
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, url.TrimStart('~', '/'));
            }
            return HttpContext.Current != null ? HttpContext.Current.Server.MapPath(url) : HostingEnvironment.MapPath(url);
        }
    }
}
