// Stand-in for the outside TS.ManagedApi path operations: whether a path names a folder.
using System.IO;

namespace TS.ManagedApi
{
    public static class TPathOp
    {
        public static bool IsDirectory(string path)
        {
            return Directory.Exists(path);
        }
    }
}
