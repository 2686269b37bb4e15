/*
 * Answers the app domain's AssemblyResolve event once Initialize has attached the handler. Each
 * request is tried in turn against three sources. First, a cache keyed by the trimmed full name.
 * Second, assemblies already loaded in the domain whose simple name matches, ignoring case. Third,
 * a manifest resource named by a string from CR1b4gkdul(71210) followed by the Base64 of
 * svlbt4T7xr over the UTF-16 bytes of the simple name. Resource bytes are first loaded in memory;
 * on a load or image-format error they are written to a temp file and loaded from there. The whole
 * lookup runs under a lock on the cache, and unresolved requests return null.
 */
namespace AssemblyLoading {
using System;
using System.Runtime.CompilerServices;
internal class EmbeddedAssemblyResolver {
	/// <summary>
	/// Keyed by the trimmed requested name. Only assemblies loaded from resources are added, so a
	/// match found among already loaded assemblies is searched for again on the next request.
	/// </summary>
	private static System.Collections.Hashtable loadedAssemblies;
	/// <summary>
	/// Holds the temp file paths this process has already tried to write. A path is written again
	/// when its file is missing or this process has not recorded it yet.
	/// </summary>
	private static System.Collections.Hashtable extractedFiles;
	/// <summary>
	/// Keeps Initialize from attaching the handler twice, since Program calls Initialize from both
	/// its static constructor and Main.
	/// </summary>
	private static bool isInitialized;
	[MethodImpl(MethodImplOptions.NoInlining)]
	static EmbeddedAssemblyResolver() {
		loadedAssemblies = new System.Collections.Hashtable();
		extractedFiles = new System.Collections.Hashtable();
		isInitialized = false;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Initialize() {
		if (!isInitialized) {
			isInitialized = true;
			System.AppDomain domain = (System.AppDomain)GetCurrentDomain();
			domain.AssemblyResolve += new System.ResolveEventHandler(OnAssemblyResolve);
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static System.Reflection.Assembly OnAssemblyResolve(object sender, ResolveEventArgs e) {
		string requestedName;
		object cached;
		string shortName;
		System.Reflection.Assembly[] assemblies;
		string resourceKey;
		byte[] keyBytes;
		string resourceName;
		System.IO.Stream resourceStream;
		System.IO.BinaryReader reader;
		byte[] rawAssembly;
		bool loadFailed;
		System.Reflection.Assembly loaded;
		string tempDirectory, tempFile;
		System.IO.FileStream output;
		// Serializes concurrent resolve events, and every return below happens inside the lock.
		lock (loadedAssemblies) {
			requestedName = e.Name.Trim();
			cached = loadedAssemblies[requestedName];
			if (cached == null) {
				try {
					shortName = GetShortName(requestedName);
					assemblies = ((AppDomain)GetCurrentDomain()).GetAssemblies();
					foreach (System.Reflection.Assembly assembly in assemblies) {
						if ((string)ToUpper(assembly.GetName().Name) == (string)ToUpper(shortName)) {
							return assembly;
						}
					}
				} catch {
				}
			}
			if (cached == null) {
				try {
					// Sets the process-wide RSACryptoServiceProvider.UseMachineKeyStore to true
					// before the name is hashed.
					SetUseMachineKeyStore(true);
					resourceKey = (string)GetAssemblyShortName(requestedName);
					// Encoding.Unicode is UTF-16 little-endian, so "Foo" yields six bytes.
					keyBytes = (byte[])GetBytes(GetUnicodeEncoding(), resourceKey);
					resourceName = string.Concat(Egm3KM2w2wMs7ONRSgj.yIGdD92FS2NiqvuSZJY.CR1b4gkdul(71210), (string)ToBase64(ComputeHash(keyBytes)));
					// The resource is read from the assembly of the type that ModuleTokens
					// resolves from this metadata token. A missing resource gives a null stream,
					// and the method returns null.
					resourceStream = System.Type.GetTypeFromHandle(MetadataSupport.ModuleTokens.GetTypeHandle(33555176)).Assembly.GetManifestResourceStream(resourceName);
					if (resourceStream != null) {
						try {
							reader = new System.IO.BinaryReader(resourceStream);
							SetPosition(reader.BaseStream, 0L);
							// The buffer is sized from the stream length and filled by one Read
							// call after rewinding to position 0.
							rawAssembly = new byte[GetLength(resourceStream)];
							reader.Read(rawAssembly, 0, rawAssembly.Length);
							CloseReader(reader);
							loadFailed = false;
							loaded = null;
							// Only FileLoadException and BadImageFormatException switch to the
							// temp-file path. Any other exception is caught further out and the
							// result is null.
							try {
								loaded = (System.Reflection.Assembly)LoadFromBytes(rawAssembly);
							} catch (System.IO.FileLoadException) {
								loadFailed = true;
							} catch (System.BadImageFormatException) {
								loadFailed = true;
							}
							if (loadFailed) {
								// The file sits in a folder named after the resource name under
								// the temp path, and is named from the simple name plus
								// GetString(1298).
								tempDirectory = System.IO.Path.Combine((string)GetTempPath(), resourceName);
								tempFile = (string)CombinePath(tempDirectory, Concat(resourceKey, GetString(1298)));
								if (!System.IO.File.Exists(tempFile) || !extractedFiles.ContainsKey(tempFile)) {
									try {
										// The path is recorded before writing. Write errors are
										// swallowed and LoadFile is tried anyway, and a failure
										// there also ends in null.
										extractedFiles[tempFile] = null;
										if (!System.IO.Directory.Exists((string)GetDirectoryName(tempFile))) {
											System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(tempFile));
										}
										output = new System.IO.FileStream(tempFile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
										output.Write(rawAssembly, 0, rawAssembly.Length);
										output.Close();
									} catch {
									}
								}
								loaded = (System.Reflection.Assembly)LoadFromFile(tempFile);
								loadedAssemblies.Add(requestedName, loaded);
							} else {
								loadedAssemblies.Add(requestedName, loaded);
							}
							return loaded;
						} catch (System.Exception) {
						}
					}
					return null;
				} catch (System.Exception) {
					return null;
				}
			}
			return (System.Reflection.Assembly)cached;
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static string GetShortName(string name) {
		string result = (string)Trim(name);
		int commaIndex = IndexOf(result, ',');
		if (commaIndex >= 0) {
			result = (string)Substring(result, 0, commaIndex);
		}
		return result;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetCurrentDomain() {
		return System.AppDomain.CurrentDomain;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ToUpper(object value) {
		return ((string)value).ToUpper();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetUseMachineKeyStore(bool value) {
		System.Security.Cryptography.RSACryptoServiceProvider.UseMachineKeyStore = value;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetAssemblyShortName(object name) {
		return GetShortName((string)name);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetUnicodeEncoding() {
		return System.Text.Encoding.Unicode;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetBytes(object encoding, object text) {
		return ((System.Text.Encoding)encoding).GetBytes((string)text);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ComputeHash(object data) {
		return Egm3KM2w2wMs7ONRSgj.yIGdD92FS2NiqvuSZJY.svlbt4T7xr((byte[])data);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ToBase64(object data) {
		return System.Convert.ToBase64String((byte[])data);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetPosition(object stream, long position) {
		((System.IO.Stream)stream).Position = position;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static long GetLength(object stream) {
		return ((System.IO.Stream)stream).Length;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void CloseReader(object reader) {
		((System.IO.BinaryReader)reader).Close();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object LoadFromBytes(object rawAssembly) {
		return System.Reflection.Assembly.Load((byte[])rawAssembly);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetTempPath() {
		return System.IO.Path.GetTempPath();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetString(int id) {
		return Egm3KM2w2wMs7ONRSgj.yIGdD92FS2NiqvuSZJY.CR1b4gkdul(id);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object Concat(object first, object second) {
		return string.Concat((string)first, (string)second);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object CombinePath(object first, object second) {
		return System.IO.Path.Combine((string)first, (string)second);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetDirectoryName(object path) {
		return System.IO.Path.GetDirectoryName((string)path);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object LoadFromFile(object path) {
		return System.Reflection.Assembly.LoadFile((string)path);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object Trim(object value) {
		return ((string)value).Trim();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int IndexOf(object value, char c) {
		return ((string)value).IndexOf(c);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object Substring(object value, int start, int length) {
		return ((string)value).Substring(start, length);
	}
}
}
