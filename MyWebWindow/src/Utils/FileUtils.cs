/*
 * Finds an asset by trying the path as given, then under the calling assembly's folder, then under
 * a Resources folder beside it. It returns the full path, or the file's text.
 */
using System;
using System.IO;
using System.Reflection;
using MyWebWindow.Extensions;

namespace MyWebWindow.Utils
{
    public class FileUtils
    {
        public static string ReadAsset(string res)
        {
            return File.ReadAllText(LocateAsset(res));
        }

        public static string LocateAsset(string res)
        {
            var  actual = res;
            if (!File.Exists(res))
            {
                // When called through ReadAsset, the calling assembly is this library's own.
                var root = Assembly.GetCallingAssembly().GetAbsolutePath();
                actual = Path.Combine(root, res);
                if (!File.Exists(actual))
                {
                    actual = Path.Combine(root, "..", "Resources", res);
                    if (!File.Exists(actual))
                        throw new Exception("Asset not found");
                }
            }

            return Path.GetFullPath(actual);
        }
    }
}
