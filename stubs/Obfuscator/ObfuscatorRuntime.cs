// Stand-in for the obfuscator's runtime class that the program calls (init, hidden strings, name hash).
// Its init does nothing and it decodes nothing: no hidden string is recovered, so the assembly resolver finds
// no embedded assembly and ordinary loading goes on.
namespace Egm3KM2w2wMs7ONRSgj
{
    public static class yIGdD92FS2NiqvuSZJY
    {
        public static void S0ibjrsXGE() { }

        public static string CR1b4gkdul(int id) => string.Empty;

        public static byte[] svlbt4T7xr(byte[] data) => data;
    }
}
