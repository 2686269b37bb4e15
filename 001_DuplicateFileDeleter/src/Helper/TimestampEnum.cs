/*
 * Member names match TimeSpan total properties, and TotalMilliseconds is zero, the default.
 */
namespace DuplicateFileDeleter.Helper
{
  public   enum TimestampEnum
    {
        TotalMilliseconds,
        TotalHours,
        TotalDays,
        TotalSeconds,
    }
}
