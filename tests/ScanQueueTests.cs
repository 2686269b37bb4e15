using System.Collections.Concurrent;
using DuplicateFileDeleter.BLL.Ex;
using Xunit;

namespace DuplicateFileDeleter.Tests
{
    public class ScanQueueTests
    {
        [Fact]
        public void DequeueAllTakesEveryQueuedFileInOrderAndEmptiesTheQueue()
        {
            var queue = new ConcurrentQueue<string>(new[] { "a", "b", "c" });
            Assert.Equal(new[] { "a", "b", "c" }, queue.DequeueAll());
            Assert.True(queue.IsEmpty);
        }
    }
}
