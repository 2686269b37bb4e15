// Stand-in for the outside TS.MvvmLight.Common.Helpers dispatcher extensions: run now on the owning thread, else post or wait.
using System;
using System.Windows.Threading;

namespace TS.MvvmLight.Common.Helpers
{
    public static class DispatcherHelper
    {
        public static void BeginInvokeIfRequired(this Dispatcher dispatcher, Action action)
        {
            if (dispatcher.CheckAccess())
                action();
            else
                dispatcher.BeginInvoke(action);
        }

        public static void InvokeIfRequired(this Dispatcher dispatcher, Action action)
        {
            if (dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }
    }
}
