namespace DuplicateFileDeleter.ViewModels
{
    public class GDFolderDlgVM : PageVMBase
    {
    }
}
