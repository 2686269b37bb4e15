using System;
[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
internal sealed class Program {
	/// <summary>
	/// What a second start needs to find the running copy's window.
	/// </summary>
	internal static class AppInfo {
		public static string Title => DuplicateFileDeleter.Resources.Strings.AppTitle;
	}
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
	[System.STAThreadAttribute()]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void Main() {
		AssemblyLoading.EmbeddedAssemblyResolver.Initialize();
		// A second start brings the running copy's window forward and ends.
		System.Diagnostics.Process running = DuplicateFileDeleter.Helper.MProcessHelper.RunningInstance();
		if (running != null) {
			DuplicateFileDeleter.Helper.MProcessHelper.HandleRunningInstance(running);
			return;
		}
		DuplicateFileDeleter.App.Main();
	}
	static Program() {
		AssemblyLoading.EmbeddedAssemblyResolver.Initialize();
		Egm3KM2w2wMs7ONRSgj.yIGdD92FS2NiqvuSZJY.S0ibjrsXGE();
	}
}
