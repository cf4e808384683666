// Stand-in for the SystemInterface library (not served): path helpers over System.IO.
using System.IO;

namespace SystemInterface.IO
{
    public static class PathSafe
    {
        public static string Combine(string path1, string path2) => Path.Combine(path1, path2);
        public static string GetDirectoryName(string path) => Path.GetDirectoryName(path);
        public static string GetFileNameWithoutExtension(string path) => Path.GetFileNameWithoutExtension(path);
    }
}
