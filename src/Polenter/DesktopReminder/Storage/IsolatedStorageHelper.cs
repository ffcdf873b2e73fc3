/*
 * Saves, loads and deletes named byte blobs in the user's isolated storage for the assembly. A
 * null or empty blob counts as a delete, so loading it back gives null, not an empty array.
 */
using System.IO;
using System.IO.IsolatedStorage;

namespace Polenter.DesktopReminder.Storage
{
  internal static class IsolatedStorageHelper
  {
    public static void SaveIsolatedFile(string n, byte[] p)
    {
      if (p == null || p.Length == 0)
      {
        DeleteIsolatedFile(n);
        return;
      }

      // FileMode.Create replaces any earlier content of the file.
      using (var isf = IsolatedStorageFile.GetUserStoreForAssembly())
      using (var fs = new IsolatedStorageFileStream(n, FileMode.Create, isf))
        fs.Write(p, 0, p.Length);
    }

    /// <summary>
    /// Returns null when no file matches the name; otherwise the whole file is read into a buffer
    /// of its length.
    /// </summary>
    public static byte[] LoadIsolatedFile(string n)
    {
      using (IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForAssembly())
      {
        // The name is used as a search pattern, and an empty result means the file is absent.
        if (isf.GetFileNames(n).Length == 0)
          return null;

        using (IsolatedStorageFileStream fs = new IsolatedStorageFileStream(n, FileMode.Open, isf))
        {
          var bs = new byte[fs.Length];
          fs.Read(bs, 0, bs.Length);
          return bs;
        }
      }
    }

    public static void DeleteIsolatedFile(string n)
    {
      using (var isf = IsolatedStorageFile.GetUserStoreForAssembly())
        if (isf.GetFileNames(n).Length != 0) { isf.DeleteFile(n); }
    }
  }
}
