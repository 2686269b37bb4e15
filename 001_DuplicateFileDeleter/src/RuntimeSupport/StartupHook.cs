/*
 * The static constructor calls S0ibjrsXGE once. Ensure has an empty body, so calling it only
 * triggers that constructor.
 */
namespace RuntimeSupport {
using System.Runtime.CompilerServices;
internal class StartupHook {
	private static bool initialized;
	[MethodImpl(MethodImplOptions.NoInlining)]
	static StartupHook() {
		Egm3KM2w2wMs7ONRSgj.yIGdD92FS2NiqvuSZJY.S0ibjrsXGE();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Ensure() {
	}
}
}
