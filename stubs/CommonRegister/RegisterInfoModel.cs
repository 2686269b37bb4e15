// Stand-in for the outside registration library's licence details; it holds no licence.
namespace CommonRegister.ViewModels
{
    public class RegisterInfoModel
    {
    }
}
