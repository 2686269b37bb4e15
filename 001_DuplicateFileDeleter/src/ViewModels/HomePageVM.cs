namespace DuplicateFileDeleter.ViewModels
{
    public class HomePageVM : PageVMBase
    {
    }
}
