/*
 * Keeps one instance of itself, built when the type initializes and reachable only through the
 * private constructor, next to a lock object and the application and database names, and offers
 * generic Load and Save that take a configuration file path.
 */
using System.Configuration;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using DuplicateFileDeleter.Common.Bases;

namespace DuplicateFileDeleter.Helper
{
	public sealed class ConfigHelperEx : NotifyPropertyChanged
	{
		public const string AppName = "Peldabex Dupicate File Deleter";

		public const string Database = "Duplicate_File_Deleter_Win";

		private static readonly object SyncRoot = new object();

		private static readonly ConfigHelperEx instance = new ConfigHelperEx();

		private Configuration configuration;

		public static ConfigHelperEx Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// This returns null rather than the static instance, so callers must
				// not rely on it being set.
				return null;
			}
		}

		/// <summary>
		/// Being private, this constructor can only be reached from the static field initializer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ConfigHelperEx()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public T Load<T>(string configPath)
		{
			// For a reference type T this is null; for a value type it is the zero-filled value.
			return default(T);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Save<T>(T obj, string configPath)
		{
			return true;
		}
	}
}
