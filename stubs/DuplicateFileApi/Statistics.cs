// Stand-in for the outside DuplicateFileApi.Statistics: the vendor's file-index warm-up, which this
// program has no index for; it does nothing.
namespace DuplicateFileApi
{
    public static class Statistics
    {
        public static void IndexFile() { }
    }
}
