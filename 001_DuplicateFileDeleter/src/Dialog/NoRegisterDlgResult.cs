/*
 * Lists the three outcomes a no-register dialog can report: remove, close or register.
 */
namespace DuplicateFileDeleter.Dialog
{
    public enum NoRegisterDlgResult
    {
        Remove,
        Close,
        Register
    }
}
