namespace DuplicateFileDeleter.ViewModels
{
    public class ScanPageVM : PageVMBase
    {
    }
}
