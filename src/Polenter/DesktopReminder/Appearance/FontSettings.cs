/*
 * Keeps the user's font size in the application settings and applies it to the DevExpress default
 * appearance font. Two baselines are kept: one taken when the class is first used, and one cached
 * lazily on the first size change or read of the cache.
 */
using System;
using DevExpress.Utils;

namespace Polenter.DesktopReminder.Appearance
{
  internal static class FontSettings
  {
    public static decimal FontSize 
    { 
      get { return Polenter.DesktopReminder.Properties.Settings.Default.FontSize; } 
      set 
      {
        EnsureBaseFontSize();
        Polenter.DesktopReminder.Properties.Settings.Default.FontSize = value; 
      } 
    }

    /// <summary>
    /// Filled by EnsureBaseFontSize from the font current at that moment, then never refreshed.
    /// </summary>
    static decimal? _baseFontSize;
    static readonly decimal _defaultFontSize;

    /// <summary>
    /// Runs before any static member is first used, so it records the font size as it was then.
    /// </summary>
    static FontSettings()
    {
      _defaultFontSize = Convert.ToDecimal(AppearanceObject.DefaultFont.Size);
    }

    static void EnsureBaseFontSize()
    {
      if (_baseFontSize == null)
        _baseFontSize = Convert.ToDecimal(AppearanceObject.DefaultFont.Size);
    }

    public static decimal GetCachedFontSize()
    {
      EnsureBaseFontSize();
      return _baseFontSize.Value;
    }

    public static decimal GetDefaultFontSize()
    {
      return _defaultFontSize;
    }

    /// <summary>
    /// A negative stored size leaves the default font unchanged; otherwise, say 10.5, it becomes a
    /// 10.5f font of the same family.
    /// </summary>
    public static void ApplyDefaultFont()
    {
      if (FontSize < 0)
        return;

      var d = (float)FontSize;
      AppearanceObject.DefaultFont = new System.Drawing.Font(AppearanceObject.DefaultFont.FontFamily, d);
    }
  }
}
