// Stand-in for the outside BugSplat crash-report client: it sends nothing anywhere.
namespace BugSplatDotNet
{
    public class BugSplatApi
    {
        private static readonly BugSplatApi _instance = new BugSplatApi();

        public static BugSplatApi getInstance() => _instance;

        public void postError(string stack, string user, string email, string version) { }
    }
}
