// Stand-in for the maker's shared library (Obremex.CommonLib.IO): file and folder helpers.
namespace Obremex.CommonLib.IO
{
    public static class File
    {
        /// <summary>
        /// The whole UTF-8 text of the file, or "" when it is not there.
        /// </summary>
        public static string readEntireFileContent(string filename)
        {
            return System.IO.File.Exists(filename) ? System.IO.File.ReadAllText(filename) : "";
        }
    }

    public static class Path
    {
        public static string getFolder(string filepath)
        {
            return System.IO.Path.GetDirectoryName(filepath);
        }

        public static bool createFolder(string folder)
        {
            if (!string.IsNullOrEmpty(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }
            return true;
        }
    }
}
