using System;
[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
internal sealed class Program {
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
	[System.STAThreadAttribute()]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void Main() {
		AssemblyLoading.EmbeddedAssemblyResolver.Initialize();
		DuplicateFileDeleter.App.Main();
	}
	static Program() {
		AssemblyLoading.EmbeddedAssemblyResolver.Initialize();
		Egm3KM2w2wMs7ONRSgj.yIGdD92FS2NiqvuSZJY.S0ibjrsXGE();
	}
}
