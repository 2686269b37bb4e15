/*
 * Declares an empty public class in the BLL namespace.
 */
using DuplicateFileDeleter.Enums.DuplicateFile;
namespace DuplicateFileDeleter.BLL
{
	public class GetLangeChange
	{
	}
}
