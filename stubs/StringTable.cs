// Stand-in for the program's hidden-string table (Resources3.StringTable), which is not part of these files.
// It decodes nothing and holds no text: each string call gives a placeholder made only from its number,
// and each yes/no call gives true.
namespace Resources3
{
    public static class StringTable
    {
        public static string DecodeString(int number) { return "S" + number; }

        public static string MdSjGGxXpi(int number) { return "S" + number; }

        public static string GetString(int number) { return "S" + number; }

        public static bool JXvjS1nOAu(int number) { return true; }
    }
}
