/// <summary>
/// The static constructor runs S0ibjrsXGE once, on first use of the class.
/// </summary>
internal class ModuleBootstrap {
	static ModuleBootstrap() {
		Egm3KM2w2wMs7ONRSgj.yIGdD92FS2NiqvuSZJY.S0ibjrsXGE();
	}
}
