namespace DuplicateFileDeleter.ViewModels
{
    public class ErrorPathDlgVM : PageVMBase
    {
    }
}
