// Stand-in for the outside TS.ControlLibV2 drop interface: a view model that takes files dropped on its view.
namespace TS.ControlLibV2.Interfaces
{
    public interface IDragDropFiles
    {
        /// <summary>Receives the paths dropped on the element named <paramref name="name"/>.</summary>
        void DropFiles(string name, string[] files);
    }
}
