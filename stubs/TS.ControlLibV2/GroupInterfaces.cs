// Stand-in for the outside TS.ControlLibV2 grouped-list contracts: a group row and the items under it. The
// program's own group and file types carry every member it reads, so the markers need none.
namespace TS.ControlLibV2.Interfaces
{
    public interface IGroupItem
    {
    }

    public interface IGroupSubItem
    {
    }

    /// <summary>Receives the paths dropped on a view (name = the drop target's name).</summary>
    public interface IDragDropFiles
    {
        void DropFiles(string name, string[] files);
    }
}

namespace TS.ControlLibV2.Enums
{
    /// <summary>What a row under a group shows.</summary>
    public enum GroupSubItemType
    {
        File
    }
}
