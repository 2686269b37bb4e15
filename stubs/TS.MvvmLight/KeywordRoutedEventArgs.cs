// Stand-in for the outside TS.MvvmLight.Common.Controls keyword link event arguments: the clicked keyword.
using System.Windows;

namespace TS.MvvmLight.Common.Controls
{
    public class KeywordRoutedEventArgs : RoutedEventArgs
    {
        public string Keyword { get; set; }
    }
}
