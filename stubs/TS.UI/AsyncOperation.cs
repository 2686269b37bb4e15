// Stand-in for the outside TS.UI.AsyncOperation: runs the work on a background thread.
using System.Threading;
using System.Threading.Tasks;

namespace TS.UI
{
    public static class AsyncOperation
    {
        public static Task Run(ThreadStart work) => Task.Run(() => work());
    }
}
