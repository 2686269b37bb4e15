namespace DuplicateFileDeleter.ViewModels
{
    public class SimilarImageVM : PageVMBase
    {
    }
}
