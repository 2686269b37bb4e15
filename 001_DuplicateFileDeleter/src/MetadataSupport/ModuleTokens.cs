/*
 * Resolves metadata tokens to runtime type and field handles within the first module of the
 * assembly containing ModuleTokens. The static constructor captures that module handle before any
 * lookup. EmbeddedAssemblyResolver uses GetTypeHandle to find the assembly that holds its
 * resources.
 */
namespace MetadataSupport {
using System;
using System.Runtime.CompilerServices;
internal class ModuleTokens {
	internal static System.ModuleHandle moduleHandle;
	[MethodImpl(MethodImplOptions.NoInlining)]
	static ModuleTokens() {
		moduleHandle = GetModuleHandle(((object[])GetModules(GetTypeFromHandle(typeof(ModuleTokens).TypeHandle).Assembly))[0]);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool ReturnTrue() {
		return true;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool ReturnFalse() {
		return false;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static System.RuntimeTypeHandle GetTypeHandle(int token) {
		// A token that does not name a type in that module makes the framework call throw.
		return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static System.RuntimeFieldHandle GetFieldHandle(int token) {
		return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) {
		return Type.GetTypeFromHandle(handle);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetModules(object assembly) {
		return ((System.Reflection.Assembly)assembly).GetModules();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static System.ModuleHandle GetModuleHandle(object module) {
		return ((System.Reflection.Module)module).ModuleHandle;
	}
}
}
