/*
 * Stores named byte blobs as files under the local application data path. If a file is missing
 * there, loading looks in the "DevExpress Shared" folder under LocalApplicationData and copies the
 * first match into the store. Later loads then read the local copy.
 */
using System;
using System.IO;
using App.Utilities;

namespace Polenter.DesktopReminder.Storage
{
  internal static class LocalFileStore
  {
    static string GetStorePath()
    {
      var c = AppUtilities.GetLocalAppDataPath();
      return c;
    }

    /// <summary>
    /// A null or empty payload removes the file instead of writing an empty one.
    /// </summary>
    public static void SaveFile(string n, byte[] p)
    {
      if (p == null || p.Length == 0)
      {
        DeleteFile(n);
        return;
      }

      var d = Path.Combine(GetStorePath(), n);
      // The name may include subfolders, so the target's directory is created before writing.
      var d1 = Path.GetDirectoryName(d);
      AppUtilities.EnsureDirectoryExists(d1);

      using (var fs = new FileStream(d, FileMode.Create))
        fs.Write(p, 0, p.Length);
    }

    public static byte[] LoadFile(string n)
    {
      var d = Path.Combine(GetStorePath(), n);
      if (File.Exists(d))
      {
        using (FileStream fs = new FileStream(d, FileMode.Open))
        {
          var bs = new byte[fs.Length];
          fs.Read(bs, 0, bs.Length);
          return bs;
        }
      }

      // Fallback: a file found elsewhere is saved locally before it is returned, so the next call
      // takes the File.Exists branch.
      var bs1 = FindFile(n);
      if (bs1 != null)
        SaveFile(n, bs1);
      return bs1;
    }

    public static void DeleteFile(string n)
    {
      var d = Path.Combine(GetStorePath(), n);
      if (File.Exists(d))
        File.Delete(d);
    }

    /// <summary>
    /// The name is a search pattern matched in all subfolders. When several files match, the first
    /// one in the array is read; null is returned when the folder or any match is missing.
    /// </summary>
    public static byte[] FindFile(string n)
    {
      var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DevExpress Shared");
      if (!Directory.Exists(folder))
        return null;

      var files = Directory.GetFiles(folder, n, SearchOption.AllDirectories);
      if (files.Length == 0)
        return null;

      var f = files[0];
      using (FileStream fs = new FileStream(f, FileMode.Open))
      {
        var bs = new byte[fs.Length];
        fs.Read(bs, 0, bs.Length);
        return bs;
      }
    }
  }
}
