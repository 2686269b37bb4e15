/*
 * Lists the scan lifecycle states: started, paused, stopped, completed and interrupted.
 */
namespace DuplicateFileDeleter.Models.Scan
{
    public enum ScanStatus
    {
        Start,
        Pause,
        Stop,
        Completed,
        Interrupt
    }
}
