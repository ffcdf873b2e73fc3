/*
 * Reads, lists and switches the application-wide DevExpress skin, and raises SkinChanged whenever
 * a skin is set through SetSkinName. A single in-memory slot lets callers snapshot the current
 * skin with SaveSkin and put it back later with RestoreSkin. The chosen skin lasts across restarts
 * through the application settings: PersistSkinSetting writes it, and ApplySavedSkin reads it
 * back, falling back to a fixed skin only under high contrast. The preset checks compare the
 * current skin name with fixed names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Polenter.DesktopReminder.Properties;
using System.Windows.Forms;

namespace Skins
{
    internal class SkinSettings
    {
        /// <summary>
        /// Holds the skin name captured by SaveSkin; null means nothing is saved, and RestoreSkin
        /// then does nothing.
        /// </summary>
        string cns = null;

        #region [#]SkinChanged
        private EventHandler defaultSkinChanged;
        public event EventHandler SkinChanged
        {
            add
            {
                EventHandler comparand;
                EventHandler value2;
                // Lock-free subscription: builds a new combined delegate and swaps it in only if
                // the field still holds the value that was read, retrying otherwise.
                do
                {
                    comparand = defaultSkinChanged;
                    value2 = comparand + value;
                }
                while (Interlocked.CompareExchange<EventHandler>(ref defaultSkinChanged, value2, comparand) != comparand);
            }
            remove
            {
                EventHandler comparand;
                EventHandler value2;

                do
                {
                    comparand = defaultSkinChanged;
                    value2 = comparand - value;
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref defaultSkinChanged, value2, comparand) != comparand);
            }
        }
        #endregion
        #region [#]OnSkinChanged()
        private void OnSkinChanged(EventArgs e)
        {
            // The local copy makes the null check and the call use the same delegate even if
            // handlers change on another thread.
            EventHandler eventHandler = defaultSkinChanged;
            if (eventHandler == null)
            {
                return;
            }
            else
                eventHandler(this, e);
        }
        #endregion

        #region [#]GetSkinName()
        public string GetSkinName()
        {
            return DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName;
        }
        #endregion
        #region [#]GetSkinNames()
        public string[] GetSkinNames()
        {
            // Names come out in the order in which the skin manager enumerates its registered
            // skins.
            List<string> SkinList = new List<string>();

            foreach (DevExpress.Skins.SkinContainer item in DevExpress.Skins.SkinManager.Default.Skins)
            {
                SkinList.Add(item.SkinName);
            }
            return SkinList.ToArray();
        }
        #endregion
        #region [#]SetSkinName(string skinName)
        public void SetSkinName(string skinName)
        {
            // Changes the process-wide default look and feel; the event is raised only afterwards,
            // so handlers that call GetSkinName see the new name.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = skinName;
            OnSkinChanged(EventArgs.Empty);
        }
        #endregion

        #region [#]SaveSkin()
        public void SaveSkin()
        {
            cns = GetSkinName();
        }
        #endregion

        #region [#]ClearSavedSkin()
        public void ClearSavedSkin()
        {
            cns = null;
        }
        #endregion

        #region [#]RestoreSkin()
        public void RestoreSkin()
        {
            // A null or empty snapshot means there is nothing to restore, so the current skin
            // stays and no SkinChanged is raised.
            if (!string.IsNullOrEmpty(cns))
            {
                SetSkinName(cns);
            }
        }
        #endregion

        #region [#]IsPresetSkin1
        public bool IsPresetSkin1()
        {
            return GetSkinName() == "Default";
        }
        #endregion
        #region [#]IsPresetSkin2
        public bool IsPresetSkin2()
        {
            return GetSkinName() == "DevExpress Dark Skin";
        }
        #endregion
        #region [#]IsPresetSkin3
        public bool IsPresetSkin3()
        {
            return GetSkinName() == "DevExpress Style";
        }
        #endregion
        #region [#]IsPresetSkin4
        public bool IsPresetSkin4()
        {
            return GetSkinName() == "DXDev DevInForce";
        }
        #endregion
        #region [#]IsPresetSkin5
        public bool IsPresetSkin5()
        {
            return GetSkinName() == "Lime Trial";
        }
        #endregion
        #region [#]IsPresetSkin6
        public bool IsPresetSkin6()
        {
            return GetSkinName() == "LondonTextDarkSideSkin";
        }
        #endregion
        #region [#]IsPresetSkin7
        public bool IsPresetSkin7()
        {
            return GetSkinName() == "Money Twins";
        }
        #endregion
        #region [#]IsAnyKnownSkin
        public bool IsAnyKnownSkin()
        {
            // Stops at the first match; each check reads the current skin name again.
            return IsPresetSkin1() ||
                IsPresetSkin2() ||
                IsPresetSkin3() ||
                IsPresetSkin4() ||
                IsPresetSkin5() ||
                IsPresetSkin6() ||
                IsPresetSkin7();
        }
        #endregion

        #region [#]PersistSkinSetting()
        public void PersistSkinSetting()
        {
            string skinName;

            skinName = GetSkinName();

            if (skinName == "")
            {
                skinName = string.Empty;
            }

            Polenter.DesktopReminder.Properties.Settings.Default.SkinName = skinName;
            // Saving persists the changed settings, so ApplySavedSkin can read the name back
            // later.
            Polenter.DesktopReminder.Properties.Settings.Default.Save();
        }
        #endregion

        #region [#]ApplySavedSkin()
        public void ApplySavedSkin()
        {
            string skinName = null;

            skinName = Polenter.DesktopReminder.Properties.Settings.Default.SkinName;

            // When nothing is saved and high contrast is off, the current skin is kept and no
            // event is raised; when high contrast is on, the "Default" skin is forced.
            if (string.IsNullOrEmpty(skinName))
            {
                if (!System.Windows.Forms.SystemInformation.HighContrast)
                {
                    return;
                }
                skinName = "Default";
            }

            // Goes through SetSkinName, so SkinChanged fires for the applied skin too.
            SetSkinName(skinName);
        }
        #endregion
    }
}
