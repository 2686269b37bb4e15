/*
 * Two-way conversion contract where SetData fills from a Source and returns a Dest, and GetData
 * gives a Source back.
 */
namespace DuplicateFileDeleter.Models.Scan
{
    public interface IDataModel<Dest,Source>
    {
        Dest SetData(Source source);
        Source GetData();
    }
}
