/*
 * Shows a window modally through a static helper. Its minimize button sends it to the taskbar,
 * while its close and link handlers do nothing.
 */
using DuplicateFileDeleter.Enums;
using TS.UI.Controls;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace DuplicateFileDeleter.Dialogs
{
	/// <summary>
	/// AntiCrack
	/// </summary>
	public partial class AntiCrackDialog : Window
	{
		public AntiCrackDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 展示弹窗
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowWindow()
		{
			// ShowDialog blocks the caller until the window closes.
			new AntiCrackDialog().ShowDialog();
        }

		private void OnMiniSizeBtn_OnClick(object sender, RoutedEventArgs e)
		{
			WindowState = WindowState.Minimized;
        }

		private void OnWindowClosed(object sender, EventArgs e)
		{
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LinkOnClick(object sender, RoutedEventArgs e)
		{
		}
	}
}
