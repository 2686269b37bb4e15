// Stand-in for the outside TS.MvvmLight command and event keys: one value per command name (the GetCommand cache key)
// and the view events a view model binds (BndEventToCtrl).
namespace TS.MvvmLight
{
    public enum BENUM_COMMAND
    {
        ExecuteSubtractMonitor,
        ExecuteAddMonitorPath,
        ExecuteSaveMonitorPath,
        ExecuteDlgLoaded,
        ExecuteDlgUnLoaded,
        ExecuteCancel,
        ExecuteClickOpen,
        ExecuteDialogLoaded
    }

    public enum EVENT_COMMAND
    {
        CLOSED,
        LOADED,
        SelectedItemChanged
    }
}
