// Stand-in for the program's hidden-string table (Resources3.StringTable), which is not part of these files.
// It decodes nothing and holds no text: each string call gives a placeholder made only from its number,
// written with 32 digits so that it also stands where the code expects a GUID, a file name or a format;
// each yes/no call gives true.
namespace Resources3
{
    public static class StringTable
    {
        public static string DecodeString(int number) { return number.ToString("D32"); }

        public static string MdSjGGxXpi(int number) { return number.ToString("D32"); }

        public static string GetString(int number) { return number.ToString("D32"); }

        public static bool JXvjS1nOAu(int number) { return true; }
    }
}
