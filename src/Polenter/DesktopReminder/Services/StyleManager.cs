/*
 * Manages the DevExpress application skin: it lists the registered skins, switches the default
 * look and feel, and saves or restores the chosen skin name in application settings. Every switch
 * goes through SetSkin, which raises SkinChanged. BeginSettingSkin records the current skin so
 * that CancelSettingSkin can switch back to it. CommitSettingSkin clears that record, so a later
 * cancel does nothing. The Is... properties compare the active skin name with fixed names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using Polenter.DesktopReminder.Properties;

namespace Polenter.DesktopReminder.Services {
    public class StyleManager {

        /// <summary>
        /// Skin name captured by BeginSettingSkin. It is null before any Begin and after
        /// CommitSettingSkin, which makes CancelSettingSkin a no-op.
        /// </summary>
        private string newSkinToSet;

        public event EventHandler SkinChanged;

        public StyleManager() {
            // Registers the bonus skins so they appear in SkinManager.Default.Skins and can be
            // selected by name.
            BonusSkins.Register();
        }

        private void OnSkinChanged(EventArgs e) {

            // Copying the delegate to a local stops a handler that unsubscribes between the null
            // check and the call from causing a null invocation.
            EventHandler handler = SkinChanged;

            if (handler != null) {
                handler(this, e);
            }
        }

        public string CurrentSkinName {
            get {
                return UserLookAndFeel.Default.SkinName;
            }

        }

        public string[] GetSkinNames() {

            List<string> availableSkinNames = new List<string>();

            SkinManager skinManager = SkinManager.Default;

            foreach (SkinContainer skinContainer in skinManager.Skins) {
                availableSkinNames.Add(skinContainer.SkinName);
            }
            return availableSkinNames.ToArray();
        }

        public void SetSkin(string skinName) {

            UserLookAndFeel.Default.SkinName = skinName;
            // The event fires after every call, even when the name equals the current skin.
            OnSkinChanged(EventArgs.Empty);
        }

        public void BeginSettingSkin() {

            newSkinToSet = CurrentSkinName;
        }

        public void CommitSettingSkin() {

            // Zeichen, dass Wert übernommen wurde
            newSkinToSet = null;
        }

        public void CancelSettingSkin() {

            // Restores only a skin captured by Begin and not yet committed. Because it goes
            // through SetSkin, listeners are notified of the revert.
            if (string.IsNullOrEmpty(newSkinToSet) == false) {
                SetSkin(newSkinToSet);
            }
        }

        public bool IsHighContrast {
            get {
                return CurrentSkinName == "High Contrast";
            }
        }

        public bool IsDevExpressDarkStyle {
            get {
                return CurrentSkinName == "DevExpress Dark Style";
            }
        }

        public bool IsPumpkin {
            get {
                return CurrentSkinName == "Pumpkin";
            }
        }

        public bool IsDarkSide {
            get {
                return CurrentSkinName == "DarkSide";
            }
        }

        public bool IsDarkroom {
            get {
                return CurrentSkinName == "Darkroom";
            }

        }

        public bool IsSharpPlus {
            get {
                return CurrentSkinName == "Sharp Plus";
            }
        }

        public bool IsBlueprint {
            get {
                return CurrentSkinName == "Blueprint";
            }
        }

        public bool IsLightOnDark {
            get {
                // These are exact, case-sensitive name matches, so any skin outside these seven
                // counts as not light-on-dark.
                return IsDarkroom ||
                       IsSharpPlus ||
                       IsHighContrast || 
                       IsDevExpressDarkStyle || 
                       IsDarkSide || 
                       IsPumpkin || 
                       IsBlueprint;
            }
        }

        public void Save() {

            string currentSkinName = CurrentSkinName;

            // High Contrast is stored as an empty name, so Load handles it the same way as no
            // saved skin.
            if (currentSkinName == "High Contrast") {
                currentSkinName = string.Empty;
            }

            Settings.Default.SkinName = currentSkinName;

            Settings.Default.Save();

        }

        public void Load() {

            string skinName = "Caramel";

            string savedSkinName = (string) Settings.Default.SkinName;

            // A saved name wins. With nothing saved and system high contrast off, the current skin
            // is left unchanged. With nothing saved and high contrast on, Caramel is applied.
            if (string.IsNullOrEmpty(savedSkinName) == false) {
                skinName = savedSkinName;

            } else if (SystemInformation.HighContrast == false) {
                return;
            }

            SetSkin(skinName);

        }
    }
}
