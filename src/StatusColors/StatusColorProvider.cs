/*
 * Supplies the colors for status display, chosen from the current skin settings and cached in one
 * ColorSet. The first color request builds the whole set through GetPalette, which asks the skin
 * settings once for each of five colors; later requests read the cache. The cache is dropped when
 * the assigned settings raise SkinChanged or ResetCache is called, and it is rebuilt on the next
 * request. Source must be set before any color is requested, since building the set reads it.
 */
namespace StatusColors {

    using System.Drawing;
    using DevExpress.LookAndFeel;
    using Polenter.Services;
    using Skins;

    class StatusColorProvider {

        SkinSettings mSource;

        ColorSet mPalette;

        [Service]
        public SkinSettings Source {
            get { return mSource; }
            // Unhooks the handler from the previous settings before hooking the new ones, so only
            // the current source can reset the cache and reassigning the same object leaves one
            // subscription; null is accepted and leaves nothing subscribed.
            set {
                if (null != mSource)
                    mSource.SkinChanged -= OnSkinChanged;
                mSource = value;
                if (null != mSource)
                    mSource.SkinChanged += OnSkinChanged;
            }
        }

        /// <summary>
        /// Clearing rather than rebuilding defers the skin queries until a color is next needed.
        /// </summary>
        void OnSkinChanged(object sender, System.EventArgs e) {
            ResetCache();
        }

        public Color GetBackColor() {
            ColorSet palette = GetPalette();
            return palette.GetBackColor();
        }

        public Color GetBorderColor() {
            ColorSet palette = GetPalette();
            return palette.GetBorderColor();
        }

        public Color GetTextColor() {
            ColorSet palette = GetPalette();
            return palette.GetHighlightColor();
        }

        public Color GetHighlightColor() {
            ColorSet palette = GetPalette();
            return palette.GetForeColor();
        }

        public Color GetAccentColor() {
            ColorSet palette = GetPalette();
            return palette.GetAccentColor();
        }

        public void ResetCache() {
            mPalette = null;
        }

        /// <summary>
        /// Builds all five slots at once, so a rebuild is the only point where skin checks and
        /// system color lookups run. A preset 1 system color read here stays in use until the cache
        /// is cleared, even if the look and feel changes without a SkinChanged.
        /// </summary>
        ColorSet GetPalette() {
            if (mPalette == null) {
                mPalette = new ColorSet();
                mPalette.SetBorderColor(GetEventTextColor());
                mPalette.SetBackColor(GetEventBorderColor());
                mPalette.SetHighlightColor(GetEventBackgroundColor());
                mPalette.SetForeColor(GetDateBarBGcolor());
                mPalette.SetAccentColor(GetFGcolor());
            }
            return mPalette;
        }

        Color GetDateBarBGcolor() {
            // Preset 5 is tested before the general known-skin check, so it gets MediumOrchid
            // instead of DarkOrange.
            if (Source.IsPresetSkin5())
                return Color.MediumOrchid;
            if (Source.IsAnyKnownSkin())
                return Color.DarkOrange;
            return Color.Orange;
        }

        Color GetEventBackgroundColor() {
            if (Source.IsAnyKnownSkin())
                return Color.DarkOrchid;
            return Color.LightYellow;
        }

        Color GetEventBorderColor() {
            // Preset 1 takes the ControlText color of the active DevExpress look and feel instead
            // of a fixed color; other known skins and the fallback use fixed colors.
            if (mSource.IsPresetSkin1()) {
                return LookAndFeelHelper.GetSystemColor(UserLookAndFeel.Default.ActiveLookAndFeel, SystemColors.ControlText);
            }
            if (mSource.IsAnyKnownSkin()) {
                return Color.Orange;
            }
            return Color.Red;
        }

        Color GetEventTextColor() {
            if (mSource.IsPresetSkin1()) {
                return LookAndFeelHelper.GetSystemColor(UserLookAndFeel.Default.ActiveLookAndFeel, SystemColors.ControlText);
            }
            if (mSource.IsAnyKnownSkin()) {
                return Color.LightGreen;
            }
            return Color.Green;
        }

        /// <summary>
        /// Same order as the other getters: preset 1 first, then any known skin, then a fixed
        /// fallback for unknown skins.
        /// </summary>
        Color GetFGcolor() {
            if (mSource.IsPresetSkin1()) {
                return LookAndFeelHelper.GetSystemColor(UserLookAndFeel.Default.ActiveLookAndFeel, SystemColors.ControlText);
            }
            if (Source.IsAnyKnownSkin()) {
                return Color.LightSteelBlue;
            }
            return Color.DarkBlue;
        }

        /// <summary>
        /// Plain holder for the five cached colors; each field is Color.Empty until set, and
        /// GetPalette sets all five before returning the set.
        /// </summary>
        class ColorSet {

            Color mBackColor;
            Color mBorderColor;
            Color mHighlightColor;
            Color mForeColor;
            Color mAccentColor;

            public Color GetBackColor() {
                return mBackColor;
            }

            public void SetBackColor(Color color) {
                mBackColor = color;
            }

            public Color GetBorderColor() {
                return mBorderColor;
            }

            public void SetBorderColor(Color color) {
                mBorderColor = color;
            }

            public Color GetHighlightColor() {
                return mHighlightColor;
            }

            public void SetHighlightColor(Color color) {
                mHighlightColor = color;
            }

            public Color GetForeColor() {
                return mForeColor;
            }

            public void SetForeColor(Color color) {
                mForeColor = color;
            }

            public Color GetAccentColor() {
                return mAccentColor;
            }

            public void SetAccentColor(Color color) {
                mAccentColor = color;
            }

        }

    }

}
