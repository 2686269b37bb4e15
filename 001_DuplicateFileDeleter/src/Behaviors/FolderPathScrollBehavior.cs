/*
 * A behavior that can attach only to a Selector control. Its attach, detach and event handler
 * methods all have empty bodies, so attaching it leaves the Selector as it was.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DuplicateFileDeleter.Models.DiskModels;
using System.Windows.Interactivity;

namespace DuplicateFileDeleter.Behaviors
{
    public class FolderPathScrollBehavior : Behavior<Selector>
    {
        private System.Collections.ObjectModel.ObservableCollection<DiskLevelItem> diskLevelItems;
        private ScrollViewer scrollViewer;
        private Window window;

        public FolderPathScrollBehavior()
        { }

        /// <summary>
        /// The base class sets AssociatedObject before calling this, and it stays set until
        /// OnDetaching returns.
        /// </summary>
        protected override void OnAttached()
        {
        }

        protected override void OnDetaching()
        {
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void OnToggleButton_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void OnInternal_Unloaded(object sender, EventArgs e)
        {
        }

        private void OnDiskLevelItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }
    }
}
