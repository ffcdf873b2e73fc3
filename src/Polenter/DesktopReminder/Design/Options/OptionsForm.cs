/*
 * Shows a modal options dialog that loads general, appearance, sound and calendar settings into
 * DevExpress editors and writes them back only when the dialog closes with OK. OnLoad injects
 * services, fills the controls and then wires the change handlers, so loading values does not
 * count as a user edit. A skin picked in the combo box is applied at once as a preview; Cancel
 * restores the skin saved on load. Language, time format and font size changes set a restart flag
 * that is copied into a static field on save, so the restart prompt survives reopening the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Polenter.DesktopReminder.Design.Licensing;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using Autostart;
using Polenter.DesktopReminder.Appearance;
using Licensing4;
using Reminders;
using Skins;
using StatusColors;
using Synchronization2;
using Ui;
using StringTable = Resources3.StringTable;

namespace Polenter.DesktopReminder.Design.Options
{
    /// <summary>
    /// The form for editing the options.
    /// </summary>
    public class OptionsForm : XtraForm
    {
        /// <summary>
        /// Shared by every instance, so a restart requested in an earlier, confirmed session is
        /// still shown the next time the dialog opens. It is only written in SaveOptions.
        /// </summary>
        private static bool _wasRestartRequested = false;

        /// <summary>
        /// Opened in the constructor and disposed in OnShown, so it spans construction, loading and
        /// the first layout of the form.
        /// </summary>
        private readonly DisposableScope _cursorScope;

        private LanguageComboBoxController _cultureController;

        /// <summary>
        /// Per-dialog copy of the restart flag. Changes mark only this copy, and a cancelled dialog
        /// never copies it back.
        /// </summary>
        private bool _wasRestartRequestedTemp = false;

        /// <summary>
        /// The service fields stay null until OnLoad calls InjectServices, so no code may use them
        /// before the form is loaded.
        /// </summary>
        [Service]
        private ReminderSounds _reminderSounds;

        [Service]
        private SkinSettings _skinSettings;

        [Service]
        private SyncManager _syncManager;

        private TimeFormatComboBoxController _timeFormatController;

        private IContainer components;
        private LayoutControl _layoutControl;
        private LayoutControlGroup _layoutControlGroup;
        private SimpleButton _cancelButton;
        private SimpleButton _okButton;
        private CheckEdit _autoCheckForUpdatesCheckEdit;
        private CheckEdit _startAutomaticallyCheckEdit;
        private LayoutControlItem _okButtonItem;
        private LayoutControlItem _cancelButtonItem;
        private EmptySpaceItem _buttonsEmptySpaceItem;
        private EmptySpaceItem _bottomEmptySpaceItem;
        private TabbedControlGroup _tabbedGroup;
        private LayoutControlGroup _soundsTabPage;
        private LayoutControlGroup _generalTabPage;
        private LayoutControlItem _startAutomaticallyItem;
        private LayoutControlItem _autoCheckForUpdatesItem;
        private SoundFileBrowserControl _repeatedSoundFileBrowserControl;
        private SoundFileBrowserControl _singleSoundFileBrowserControl;
        private LayoutControlItem _singleSoundItem;
        private LayoutControlItem _repeatedSoundItem;
        private LayoutControlGroup _calendarTabPage;
        private LayoutControlGroup _hiddenTabPage;
        private LayoutControlGroup _appearanceTabPage;
        private ImageComboBoxEdit _skinComboBox;
        private LayoutControlItem _skinItem;
        private CalendarOptionsXtraUserControl _calendarPageOptionsControl;
        private LayoutControlItem _calendarOptionsItem;
        private ComboBoxEdit _startModeComboBox;
        private LayoutControlItem _startModeItem;
        private ComboBoxEdit _timeFormatComboBox;
        private ComboBoxEdit _languageComboBox;
        private LayoutControlItem _languageItem;
        private LayoutControlItem _timeFormatItem;
        private EmptySpaceItem _appearanceEmptySpaceItem;
        private SimpleLabelItem _labelRestartSettingsRequirement;
        private SpinEdit _fontSizeSpinEdit;
        private LayoutControlItem _fontSizeItem;
        private SimpleButton _restartProgramButton;
        private LayoutControlItem _restartProgramLabel;

        public OptionsForm()
        {
            _cursorScope = new DisposableScope();
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Nothing below runs in the designer, because the services and settings are not
            // available there.
            base.OnLoad(e);

            if (DesignMode)
            {
                return;
            }

            AppServices.Instance.InjectServices(this);

            _singleSoundFileBrowserControl.DefaultFilename = _reminderSounds.GetSingleSoundPath();
            _repeatedSoundFileBrowserControl.DefaultFilename = _reminderSounds.GetRepeatedSoundPath();

            // Must follow injection, since InitThemeControls reads _skinSettings and the
            // controllers created here are used by LoadValues.
            InitControls();

            // remember the current skin, so it can be restored when the dialog is cancelled
            _skinSettings.SaveSkin();

            // Seeds the per-dialog flag from the shared one, so a pending restart stays visible.
            _wasRestartRequestedTemp = _wasRestartRequested;

            LoadValues();
            // Handlers are wired after LoadValues, so filling the controls does not fire
            // OnLanguageChanged, OnTimeFormatChanged or OnSkinSelected.
            CreateEvents();

            // The designer leaves index 1 selected; this always opens the first tab page, which is
            // the general page.
            _tabbedGroup.SelectedTabPageIndex = 0;

            EnableStartModeComboBox();

            InitRestartRequirementLabel();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // LicenseBase.Instance() is shared, and its event would otherwise keep a reference to
            // this closed form.
            LicenseBase.Instance().StatusChanged -= OnLicenseStatusChanged;
            base.OnFormClosed(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _cursorScope.Dispose();
        }

        /// <summary>
        /// Enables the start mode combo box only if the program is started automatically.
        /// </summary>
        private void EnableStartModeComboBox()
        {
            _startModeComboBox.Enabled = _startAutomaticallyCheckEdit.Checked;
        }

        /// <summary>
        /// Inits the skin and culture controls and the color of the restart label.
        /// </summary>
        private void InitControls()
        {
            InitThemeControls();

            _cultureController = new LanguageComboBoxController(_languageComboBox);
            _timeFormatController = new TimeFormatComboBoxController(_timeFormatComboBox);

            var statusColorProvider = AppServices.Instance.GetService<StatusColorProvider>();
            // The restart label takes the status provider's back color as its text color.
            _labelRestartSettingsRequirement.AppearanceItemCaption.ForeColor = statusColorProvider.GetBackColor();
        }

        /// <summary>
        /// Loads the available skins and fills the skin combo box.
        /// </summary>
        private void InitThemeControls()
        {
            var skinNames = _skinSettings.GetSkinNames();
            foreach (var skinName in skinNames)
            {
                // Displays a readable name but stores the raw skin name as the value, so EditValue
                // and SetSkinName always work with raw names.
                var item = new ImageComboBoxItem(GetThemeName(skinName), skinName);
                _skinComboBox.Properties.Items.Add(item);
            }

            // Set before CreateEvents, so selecting the current skin does not trigger a preview.
            _skinComboBox.EditValue = _skinSettings.GetSkinName();
        }

        private void LoadValues()
        {
            LoadGeneralOptions();

            _cultureController.CultureName = Settings.Default.UICulture;
            _timeFormatController.CultureName = Settings.Default.Culture;

            LoadSoundOptions();
            LoadCalendarOptions();
        }

        private static string GetThemeName(string skinName)
        {
            // Builds display text with two substring replacements; the first puts the localized
            // default caption in place of its match, and names without a match pass through
            // unchanged.
            var result = skinName.Replace(StringTable.DecodeString(4164), Resources.Captions_Default);
            result = result.Replace(StringTable.DecodeString(4140), StringTable.DecodeString(4844));
            return result;
        }

        private void CreateEvents()
        {
            _tabbedGroup.SelectedPageChanged += OnTabPageChanged;
            _skinComboBox.EditValueChanged += OnSkinSelected;
            _startAutomaticallyCheckEdit.CheckedChanged += OnStartProgramCheckedChanged;
            _cultureController.CultureChanged += OnLanguageChanged;
            _timeFormatController.CultureChanged += OnTimeFormatChanged;
            _fontSizeSpinEdit.ValueChanged += OnFontSizeChanged;
            _fontSizeSpinEdit.ButtonClick += OnFontSizeButtonPressed;
            LicenseBase.Instance().StatusChanged += OnLicenseStatusChanged;
            _restartProgramButton.Click += OnRestartCommandExecution;
        }

        private void InitRestartRequirementLabel()
        {
            // With no pending restart the label text is empty and the restart button item is
            // hidden.
            _labelRestartSettingsRequirement.Text = _wasRestartRequestedTemp ? Resources.ProgramRestartRequiredToApplyNewSettings : string.Empty;
            _restartProgramLabel.ContentVisible = _wasRestartRequestedTemp;
        }

        /// <summary>
        /// Saves the skin and all options.
        /// </summary>
        private void SaveOptions()
        {
            // The saved copy is dropped before the current skin is persisted, so a later
            // RestoreSkin has nothing from this session to go back to.
            _skinSettings.ClearSavedSkin();
            _skinSettings.PersistSkinSetting();
            _wasRestartRequested = _wasRestartRequestedTemp;
            SaveValues();
        }

        private void SaveValues()
        {
            SaveGeneralOptions();
            SaveSoundOptions();
            SaveCalendarOptions();
        }

        /// <summary>
        /// Stops the sound players and saves the options if 'OK' was pressed,
        /// otherwise restores the previous skin.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Both players are stopped whatever the result, so no test sound keeps playing after
            // the dialog closes.
            StopSingleSoundPlayer();
            StopRepeatedSoundPlayer();

            // OK keeps everything, including the previewed skin. Any other result discards all
            // edits and undoes the skin preview.
            if (DialogResult == DialogResult.OK)
            {
                SaveOptions();
            }
            else
            {
                _skinSettings.RestoreSkin();
            }

            base.OnFormClosing(e);
        }

        private void LoadGeneralOptions()
        {
            var startupRegistry = new StartupRegistry(StringTable.DecodeString(4852));
            _startAutomaticallyCheckEdit.Checked = startupRegistry.StartWithWindows;

            // The combo box holds three items from InitializeComponent, so the stored index is
            // expected to be 0, 1 or 2.
            _startModeComboBox.SelectedIndex = Settings.Default.StartMode;

            _autoCheckForUpdatesCheckEdit.Checked = Settings.Default.AutoCheckForUpdates;

            // A stored value of -1 becomes the default font size before it reaches the spin
            // editor, whose range is 1 to 100.
            decimal fontSize = GetFontSize();
            _fontSizeSpinEdit.Value = fontSize;
        }

        /// <summary>
        /// Gets font size from default setting, if the setting is -1 (default value)
        /// it returns the size from the <see cref="AppearanceObject.DefaultFont"/>.
        /// </summary>
        /// <returns></returns>
        private decimal GetFontSize()
        {
            var result = Settings.Default.FontSize;
            // -1 marks "not set". For example, a stored 12 gives 12, while -1 with a default font
            // of 8.25 points gives 8.25.
            if (result == -1)
            {
                result = Convert.ToDecimal(AppearanceObject.DefaultFont.Size);
            }
            return result;
        }

        private void SaveGeneralOptions()
        {
            var startupRegistry = new StartupRegistry(StringTable.DecodeString(4852));
            startupRegistry.StartWithWindows = _startAutomaticallyCheckEdit.Checked;

            Settings.Default.StartMode = _startModeComboBox.SelectedIndex;

            // Written through FontSettings rather than Settings.Default, although GetFontSize
            // reads Settings.Default.FontSize.
            FontSettings.FontSize = _fontSizeSpinEdit.Value;

            Settings.Default.UICulture = _cultureController.CultureName;
            Settings.Default.Culture = _timeFormatController.CultureName;

            Settings.Default.AutoCheckForUpdates = _autoCheckForUpdatesCheckEdit.Checked;
        }

        private void LoadCalendarOptions()
        {
            _calendarPageOptionsControl.LoadSettings();
        }

        private void SaveCalendarOptions()
        {
            _calendarPageOptionsControl.SaveSettings();
        }

        private void LoadSoundOptions()
        {
            _singleSoundFileBrowserControl.FileName = _reminderSounds.SingleSoundFile;
            _repeatedSoundFileBrowserControl.FileName = _reminderSounds.RepeatedSoundFile;
        }

        private void SaveSoundOptions()
        {
            _reminderSounds.SingleSoundFile = _singleSoundFileBrowserControl.FileName;
            _reminderSounds.RepeatedSoundFile = _repeatedSoundFileBrowserControl.FileName;
        }

        private void OnSkinSelected(object sender, EventArgs e)
        {
            string selectedFilename = (string)((ImageComboBoxEdit)sender).EditValue;
            // A null or empty value is ignored, so the current skin stays active.
            if (string.IsNullOrEmpty(selectedFilename))
            {
                return;
            }
            // Applies the skin at once as a preview. OnFormClosing persists it on OK or restores
            // the saved skin otherwise.
            _skinSettings.SetSkinName(selectedFilename);
        }

        /// <summary>
        /// Invoked when the tab page changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTabPageChanged(object sender, LayoutTabPageChangedEventArgs e)
        {
            // Licensed users switch tabs freely. Unlicensed users get an upgrade prompt for the
            // sounds and calendar pages, but the page still switches.
            if (LicenseBase.Instance().IsLicensed())
            {
                return;
            }

            if (e.Page == _soundsTabPage)
            {
                ActivateToProInSoundsTab();
            }
            else if (e.Page == _calendarTabPage)
            {
                ActivateToProInCalendarTab();
            }
        }

        /// <summary>
        /// Invokes the 'To Pro' form for the calendar.
        /// </summary>
        private void ActivateToProInCalendarTab()
        {
            string description = string.Format(Resources.License_CalendarIsEnabledOnlyInXPro, Application.ProductName);
            using (var activateProForm = new ActivateProForm(description, false))
            {
                activateProForm.ShowDialog();
                // Runs after the prompt closes, because the license may have been activated from
                // it and the calendar controls have to reflect that.
                _calendarPageOptionsControl.UpdateControlStates();
            }
        }

        /// <summary>
        /// Invokes the 'To Pro' form for the custom sound profiles.
        /// </summary>
        private void ActivateToProInSoundsTab()
        {
            string description = string.Format(Resources.License_CustomSoundProfilesAreEnabledOnlyInXPro, Application.ProductName);
            using (var activateProForm = new ActivateProForm(description, false))
            {
                activateProForm.ShowDialog();
            }
        }

        private void OnLicenseStatusChanged(object sender, EventArgs e)
        {
            _calendarPageOptionsControl.UpdateControlStates();
            // The sound pickers are usable only while the license is active.
            _singleSoundFileBrowserControl.Enabled = LicenseBase.Instance().IsLicensed();
            _repeatedSoundFileBrowserControl.Enabled = LicenseBase.Instance().IsLicensed();
        }

        private void OnTimeFormatChanged(object sender, EventArgs e)
        {
            // Any selection counts, even one that returns to the original culture, and the flag
            // stays set until the dialog closes.
            _wasRestartRequestedTemp = true;
            InitRestartRequirementLabel();
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            _wasRestartRequestedTemp = true;
            InitRestartRequirementLabel();
        }

        /// <summary>
        /// Restarts the program.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRestartCommandExecution(object sender, EventArgs e)
        {
            // Persists all options, including the shared restart flag, before the restart, even
            // though the dialog was not closed with OK.
            SaveOptions();
            Application.Restart();
        }

        /// <summary>
        /// Resets the font size to its default when the corresponding button is pressed.
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void OnFontSizeButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Buttons without a Tag are ignored. Of the buttons with a Tag, only the one whose Tag
            // matches the decoded string, ignoring case, resets the size.
            var tag = e.Button.Tag == null ? null : e.Button.Tag.ToString();
            if (tag == null)
            {
                return;
            }
            if (StringComparer.CurrentCultureIgnoreCase.Equals(tag, StringTable.DecodeString(4848)))
            {
                // Setting the value raises ValueChanged, so OnFontSizeChanged then decides whether
                // a restart is needed.
                _fontSizeSpinEdit.Value = FontSettings.GetDefaultFontSize();
            }
        }

        /// <summary>
        /// Reacts on changes of the font size.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFontSizeChanged(object sender, EventArgs e)
        {
            var fontSize = _fontSizeSpinEdit.Value;
            // Only a size that differs from the cached one requires a restart. For example, with a
            // cached 9, choosing 9 changes nothing and 10 sets the flag. Going back to 9 later
            // does not clear it.
            if (fontSize == FontSettings.GetCachedFontSize())
            {
                return;
            }

            _wasRestartRequestedTemp = true;
            InitRestartRequirementLabel();
        }

        /// <summary>
        /// Stops the playing of the repeated sound player.
        /// </summary>
        private void StopRepeatedSoundPlayer()
        {
            _repeatedSoundFileBrowserControl.Stop();
        }

        /// <summary>
        /// Stops the playing of the single sound player.
        /// </summary>
        private void StopSingleSoundPlayer()
        {
            _singleSoundFileBrowserControl.Stop();
        }

        /// <summary>
        /// Enables or disables the start mode combo box, when starting with Windows is switched.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStartProgramCheckedChanged(object sender, EventArgs e)
        {
            EnableStartModeComboBox();
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when Dispose is called explicitly, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three buttons share the row at y 272: restart from 0 to 105, empty space to 304, OK
        /// to 388 and Cancel to 472, which is the tab group's width. On the appearance page the
        /// skin, font size, language and time format rows start at y 0, 44, 88 and 132, each 44
        /// high, and the restart label at 176 with height 36 fills the page height of 212. The
        /// decimal arrays give the spin editor a range of 1 to 100. The fifth tab page is never
        /// visible.
        /// </summary>
        private void InitializeComponent()
        {
            var serializableAppearanceObject1 = new SerializableAppearanceObject();
            var resources = new ComponentResourceManager(typeof(OptionsForm));
            _layoutControl = new LayoutControl();
            _fontSizeSpinEdit = new SpinEdit();
            _cancelButton = new SimpleButton();
            _okButton = new SimpleButton();
            _timeFormatComboBox = new ComboBoxEdit();
            _languageComboBox = new ComboBoxEdit();
            _skinComboBox = new ImageComboBoxEdit();
            _calendarPageOptionsControl = new CalendarOptionsXtraUserControl();
            _startModeComboBox = new ComboBoxEdit();
            _autoCheckForUpdatesCheckEdit = new CheckEdit();
            _startAutomaticallyCheckEdit = new CheckEdit();
            _repeatedSoundFileBrowserControl = new SoundFileBrowserControl();
            _singleSoundFileBrowserControl = new SoundFileBrowserControl();
            _layoutControlGroup = new LayoutControlGroup();
            _okButtonItem = new LayoutControlItem();
            _cancelButtonItem = new LayoutControlItem();
            _buttonsEmptySpaceItem = new EmptySpaceItem();
            _bottomEmptySpaceItem = new EmptySpaceItem();
            _tabbedGroup = new TabbedControlGroup();
            _appearanceTabPage = new LayoutControlGroup();
            _skinItem = new LayoutControlItem();
            _languageItem = new LayoutControlItem();
            _timeFormatItem = new LayoutControlItem();
            _appearanceEmptySpaceItem = new EmptySpaceItem();
            _labelRestartSettingsRequirement = new SimpleLabelItem();
            _fontSizeItem = new LayoutControlItem();
            _generalTabPage = new LayoutControlGroup();
            _startAutomaticallyItem = new LayoutControlItem();
            _autoCheckForUpdatesItem = new LayoutControlItem();
            _startModeItem = new LayoutControlItem();
            _soundsTabPage = new LayoutControlGroup();
            _singleSoundItem = new LayoutControlItem();
            _repeatedSoundItem = new LayoutControlItem();
            _calendarTabPage = new LayoutControlGroup();
            _calendarOptionsItem = new LayoutControlItem();
            _hiddenTabPage = new LayoutControlGroup();
            _restartProgramButton = new SimpleButton();
            _restartProgramLabel = new LayoutControlItem();
            ((ISupportInitialize)_layoutControl).BeginInit();
            _layoutControl.SuspendLayout();
            ((ISupportInitialize)_fontSizeSpinEdit.Properties).BeginInit();
            ((ISupportInitialize)_timeFormatComboBox.Properties).BeginInit();
            ((ISupportInitialize)_languageComboBox.Properties).BeginInit();
            ((ISupportInitialize)_skinComboBox.Properties).BeginInit();
            ((ISupportInitialize)_startModeComboBox.Properties).BeginInit();
            ((ISupportInitialize)_autoCheckForUpdatesCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)_startAutomaticallyCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)_layoutControlGroup).BeginInit();
            ((ISupportInitialize)_okButtonItem).BeginInit();
            ((ISupportInitialize)_cancelButtonItem).BeginInit();
            ((ISupportInitialize)_buttonsEmptySpaceItem).BeginInit();
            ((ISupportInitialize)_bottomEmptySpaceItem).BeginInit();
            ((ISupportInitialize)_tabbedGroup).BeginInit();
            ((ISupportInitialize)_appearanceTabPage).BeginInit();
            ((ISupportInitialize)_skinItem).BeginInit();
            ((ISupportInitialize)_languageItem).BeginInit();
            ((ISupportInitialize)_timeFormatItem).BeginInit();
            ((ISupportInitialize)_appearanceEmptySpaceItem).BeginInit();
            ((ISupportInitialize)_labelRestartSettingsRequirement).BeginInit();
            ((ISupportInitialize)_fontSizeItem).BeginInit();
            ((ISupportInitialize)_generalTabPage).BeginInit();
            ((ISupportInitialize)_startAutomaticallyItem).BeginInit();
            ((ISupportInitialize)_autoCheckForUpdatesItem).BeginInit();
            ((ISupportInitialize)_startModeItem).BeginInit();
            ((ISupportInitialize)_soundsTabPage).BeginInit();
            ((ISupportInitialize)_singleSoundItem).BeginInit();
            ((ISupportInitialize)_repeatedSoundItem).BeginInit();
            ((ISupportInitialize)_calendarTabPage).BeginInit();
            ((ISupportInitialize)_calendarOptionsItem).BeginInit();
            ((ISupportInitialize)_hiddenTabPage).BeginInit();
            ((ISupportInitialize)_restartProgramLabel).BeginInit();
            SuspendLayout();
            // 
            // _layoutControl
            // 
            _layoutControl.Controls.Add(_restartProgramButton);
            _layoutControl.Controls.Add(_fontSizeSpinEdit);
            _layoutControl.Controls.Add(_cancelButton);
            _layoutControl.Controls.Add(_okButton);
            _layoutControl.Controls.Add(_timeFormatComboBox);
            _layoutControl.Controls.Add(_languageComboBox);
            _layoutControl.Controls.Add(_skinComboBox);
            _layoutControl.Controls.Add(_calendarPageOptionsControl);
            _layoutControl.Controls.Add(_startModeComboBox);
            _layoutControl.Controls.Add(_autoCheckForUpdatesCheckEdit);
            _layoutControl.Controls.Add(_startAutomaticallyCheckEdit);
            _layoutControl.Controls.Add(_repeatedSoundFileBrowserControl);
            _layoutControl.Controls.Add(_singleSoundFileBrowserControl);
            resources.ApplyResources(_layoutControl, StringTable.DecodeString(88));
            _layoutControl.Name = StringTable.DecodeString(88);
            _layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1317, 331, 361, 497);
            _layoutControl.Root = _layoutControlGroup;
            // 
            // _fontSizeSpinEdit
            // 
            resources.ApplyResources(_fontSizeSpinEdit, StringTable.DecodeString(4856));
            _fontSizeSpinEdit.Name = StringTable.DecodeString(4856);
            _fontSizeSpinEdit.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject(StringTable.DecodeString(4860))),
                new EditorButton(
                    (ButtonPredefines)resources.GetObject(StringTable.DecodeString(4864)),
                    resources.GetString(StringTable.DecodeString(4868)),
                    (int)resources.GetObject(StringTable.DecodeString(4872)),
                    (bool)resources.GetObject(StringTable.DecodeString(4876)),
                    (bool)resources.GetObject(StringTable.DecodeString(4880)),
                    (bool)resources.GetObject(StringTable.DecodeString(4884)),
                    (ImageLocation)resources.GetObject(StringTable.DecodeString(4888)),
                    (Image)resources.GetObject(StringTable.DecodeString(4892)),
                    new KeyShortcut(Keys.None),
                    serializableAppearanceObject1,
                    resources.GetString(StringTable.DecodeString(4896)),
                    resources.GetString(StringTable.DecodeString(4900)),
                    (SuperToolTip)resources.GetObject(StringTable.DecodeString(4904)),
                    (bool)resources.GetObject(StringTable.DecodeString(4908)))
            });
            _fontSizeSpinEdit.Properties.Mask.EditMask = resources.GetString(StringTable.DecodeString(4912));
            _fontSizeSpinEdit.Properties.MaxValue = new decimal(new int[] { 100, 0, 0, 0 });
            _fontSizeSpinEdit.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            _fontSizeSpinEdit.StyleController = _layoutControl;
            // 
            // _cancelButton
            // 
            _cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(_cancelButton, StringTable.DecodeString(108));
            _cancelButton.Name = StringTable.DecodeString(108);
            _cancelButton.StyleController = _layoutControl;
            // 
            // _okButton
            // 
            _okButton.DialogResult = DialogResult.OK;
            resources.ApplyResources(_okButton, StringTable.DecodeString(104));
            _okButton.Name = StringTable.DecodeString(104);
            _okButton.StyleController = _layoutControl;
            // 
            // _timeFormatComboBox
            // 
            resources.ApplyResources(_timeFormatComboBox, StringTable.DecodeString(4916));
            _timeFormatComboBox.Name = StringTable.DecodeString(4916);
            _timeFormatComboBox.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject(StringTable.DecodeString(4920)))
            });
            _timeFormatComboBox.Properties.DropDownRows = 18;
            _timeFormatComboBox.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            _timeFormatComboBox.StyleController = _layoutControl;
            // 
            // _languageComboBox
            // 
            resources.ApplyResources(_languageComboBox, StringTable.DecodeString(4924));
            _languageComboBox.Name = StringTable.DecodeString(4924);
            _languageComboBox.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject(StringTable.DecodeString(4928)))
            });
            _languageComboBox.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            _languageComboBox.StyleController = _layoutControl;
            // 
            // _skinComboBox
            // 
            resources.ApplyResources(_skinComboBox, StringTable.DecodeString(4932));
            _skinComboBox.Name = StringTable.DecodeString(4932);
            _skinComboBox.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject(StringTable.DecodeString(4936)))
            });
            _skinComboBox.StyleController = _layoutControl;
            // 
            // _calendarPageOptionsControl
            // 
            resources.ApplyResources(_calendarPageOptionsControl, StringTable.DecodeString(4940));
            _calendarPageOptionsControl.Name = StringTable.DecodeString(4940);
            // 
            // _startModeComboBox
            // 
            resources.ApplyResources(_startModeComboBox, StringTable.DecodeString(4944));
            _startModeComboBox.Name = StringTable.DecodeString(4944);
            _startModeComboBox.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject(StringTable.DecodeString(4948)))
            });
            _startModeComboBox.Properties.Items.AddRange(new object[]
            {
                resources.GetString(StringTable.DecodeString(4952)),
                resources.GetString(StringTable.DecodeString(4956)),
                resources.GetString(StringTable.DecodeString(4960))
            });
            _startModeComboBox.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            _startModeComboBox.StyleController = _layoutControl;
            // 
            // _autoCheckForUpdatesCheckEdit
            // 
            resources.ApplyResources(_autoCheckForUpdatesCheckEdit, StringTable.DecodeString(4964));
            _autoCheckForUpdatesCheckEdit.Name = StringTable.DecodeString(4964);
            _autoCheckForUpdatesCheckEdit.Properties.Caption = resources.GetString(StringTable.DecodeString(4968));
            _autoCheckForUpdatesCheckEdit.StyleController = _layoutControl;
            // 
            // _startAutomaticallyCheckEdit
            // 
            resources.ApplyResources(_startAutomaticallyCheckEdit, StringTable.DecodeString(4972));
            _startAutomaticallyCheckEdit.Name = StringTable.DecodeString(4972);
            _startAutomaticallyCheckEdit.Properties.Caption = resources.GetString(StringTable.DecodeString(4976));
            _startAutomaticallyCheckEdit.StyleController = _layoutControl;
            // 
            // _repeatedSoundFileBrowserControl
            // 
            _repeatedSoundFileBrowserControl.DefaultFilename = null;
            resources.ApplyResources(_repeatedSoundFileBrowserControl, StringTable.DecodeString(4980));
            _repeatedSoundFileBrowserControl.Name = StringTable.DecodeString(4980);
            // 
            // _singleSoundFileBrowserControl
            // 
            _singleSoundFileBrowserControl.DefaultFilename = null;
            resources.ApplyResources(_singleSoundFileBrowserControl, StringTable.DecodeString(4984));
            _singleSoundFileBrowserControl.Name = StringTable.DecodeString(4984);
            // 
            // _layoutControlGroup
            // 
            resources.ApplyResources(_layoutControlGroup, StringTable.DecodeString(96));
            _layoutControlGroup.EnableIndentsWithoutBorders = DefaultBoolean.True;
            _layoutControlGroup.GroupBordersVisible = false;
            _layoutControlGroup.Items.AddRange(new BaseLayoutItem[]
            {
                _okButtonItem,
                _cancelButtonItem,
                _buttonsEmptySpaceItem,
                _bottomEmptySpaceItem,
                _tabbedGroup,
                _restartProgramLabel
            });
            _layoutControlGroup.Location = new Point(0, 0);
            _layoutControlGroup.Name = StringTable.DecodeString(348);
            _layoutControlGroup.Size = new Size(492, 318);
            _layoutControlGroup.TextVisible = false;
            // 
            // _okButtonItem
            // 
            _okButtonItem.Control = _okButton;
            resources.ApplyResources(_okButtonItem, StringTable.DecodeString(352));
            _okButtonItem.Location = new Point(304, 272);
            _okButtonItem.MaxSize = new Size(84, 26);
            _okButtonItem.MinSize = new Size(84, 26);
            _okButtonItem.Name = StringTable.DecodeString(352);
            _okButtonItem.Size = new Size(84, 26);
            _okButtonItem.SizeConstraintsType = SizeConstraintsType.Custom;
            _okButtonItem.TextSize = new Size(0, 0);
            _okButtonItem.TextToControlDistance = 0;
            _okButtonItem.TextVisible = false;
            // 
            // _cancelButtonItem
            // 
            _cancelButtonItem.Control = _cancelButton;
            resources.ApplyResources(_cancelButtonItem, StringTable.DecodeString(356));
            _cancelButtonItem.Location = new Point(388, 272);
            _cancelButtonItem.MaxSize = new Size(84, 26);
            _cancelButtonItem.MinSize = new Size(84, 26);
            _cancelButtonItem.Name = StringTable.DecodeString(356);
            _cancelButtonItem.Size = new Size(84, 26);
            _cancelButtonItem.SizeConstraintsType = SizeConstraintsType.Custom;
            _cancelButtonItem.TextSize = new Size(0, 0);
            _cancelButtonItem.TextToControlDistance = 0;
            _cancelButtonItem.TextVisible = false;
            // 
            // _buttonsEmptySpaceItem
            // 
            _buttonsEmptySpaceItem.AllowHotTrack = false;
            resources.ApplyResources(_buttonsEmptySpaceItem, StringTable.DecodeString(360));
            _buttonsEmptySpaceItem.Location = new Point(105, 272);
            _buttonsEmptySpaceItem.Name = StringTable.DecodeString(360);
            _buttonsEmptySpaceItem.Size = new Size(199, 26);
            _buttonsEmptySpaceItem.TextSize = new Size(0, 0);
            // 
            // _bottomEmptySpaceItem
            // 
            _bottomEmptySpaceItem.AllowHotTrack = false;
            resources.ApplyResources(_bottomEmptySpaceItem, StringTable.DecodeString(364));
            _bottomEmptySpaceItem.Location = new Point(0, 258);
            _bottomEmptySpaceItem.Name = StringTable.DecodeString(364);
            _bottomEmptySpaceItem.Size = new Size(472, 14);
            _bottomEmptySpaceItem.TextSize = new Size(0, 0);
            // 
            // _tabbedGroup
            // 
            resources.ApplyResources(_tabbedGroup, StringTable.DecodeString(4988));
            _tabbedGroup.Location = new Point(0, 0);
            _tabbedGroup.Name = StringTable.DecodeString(4988);
            _tabbedGroup.SelectedTabPage = _appearanceTabPage;
            _tabbedGroup.SelectedTabPageIndex = 1;
            _tabbedGroup.Size = new Size(472, 258);
            _tabbedGroup.TabPages.AddRange(new BaseLayoutItem[]
            {
                _generalTabPage,
                _appearanceTabPage,
                _soundsTabPage,
                _calendarTabPage,
                _hiddenTabPage
            });
            // 
            // _appearanceTabPage
            // 
            resources.ApplyResources(_appearanceTabPage, StringTable.DecodeString(4992));
            _appearanceTabPage.Items.AddRange(new BaseLayoutItem[]
            {
                _skinItem,
                _languageItem,
                _timeFormatItem,
                _appearanceEmptySpaceItem,
                _labelRestartSettingsRequirement,
                _fontSizeItem
            });
            _appearanceTabPage.Location = new Point(0, 0);
            _appearanceTabPage.Name = StringTable.DecodeString(4992);
            _appearanceTabPage.Size = new Size(448, 212);
            // 
            // _skinItem
            // 
            _skinItem.Control = _skinComboBox;
            resources.ApplyResources(_skinItem, StringTable.DecodeString(4996));
            _skinItem.Location = new Point(0, 0);
            _skinItem.Name = StringTable.DecodeString(4996);
            _skinItem.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
            _skinItem.Size = new Size(326, 44);
            _skinItem.TextAlignMode = TextAlignModeItem.CustomSize;
            _skinItem.TextSize = new Size(100, 13);
            _skinItem.TextToControlDistance = 5;
            // 
            // _languageItem
            // 
            _languageItem.Control = _languageComboBox;
            resources.ApplyResources(_languageItem, StringTable.DecodeString(5000));
            _languageItem.Location = new Point(0, 88);
            _languageItem.Name = StringTable.DecodeString(5000);
            _languageItem.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
            _languageItem.Size = new Size(326, 44);
            _languageItem.TextAlignMode = TextAlignModeItem.CustomSize;
            _languageItem.TextSize = new Size(100, 20);
            _languageItem.TextToControlDistance = 5;
            // 
            // _timeFormatItem
            // 
            _timeFormatItem.Control = _timeFormatComboBox;
            resources.ApplyResources(_timeFormatItem, StringTable.DecodeString(5004));
            _timeFormatItem.Location = new Point(0, 132);
            _timeFormatItem.Name = StringTable.DecodeString(5004);
            _timeFormatItem.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
            _timeFormatItem.Size = new Size(326, 44);
            _timeFormatItem.TextAlignMode = TextAlignModeItem.CustomSize;
            _timeFormatItem.TextSize = new Size(100, 20);
            _timeFormatItem.TextToControlDistance = 5;
            // 
            // _appearanceEmptySpaceItem
            // 
            _appearanceEmptySpaceItem.AllowHotTrack = false;
            resources.ApplyResources(_appearanceEmptySpaceItem, StringTable.DecodeString(2412));
            _appearanceEmptySpaceItem.Location = new Point(326, 0);
            _appearanceEmptySpaceItem.Name = StringTable.DecodeString(2412);
            _appearanceEmptySpaceItem.Size = new Size(122, 176);
            _appearanceEmptySpaceItem.TextSize = new Size(0, 0);
            // 
            // _labelRestartSettingsRequirement
            // 
            _labelRestartSettingsRequirement.AllowHotTrack = false;
            resources.ApplyResources(_labelRestartSettingsRequirement, StringTable.DecodeString(5008));
            _labelRestartSettingsRequirement.Location = new Point(0, 176);
            _labelRestartSettingsRequirement.Name = StringTable.DecodeString(5008);
            _labelRestartSettingsRequirement.Size = new Size(448, 36);
            _labelRestartSettingsRequirement.TextSize = new Size(336, 13);
            // 
            // _fontSizeItem
            // 
            _fontSizeItem.Control = _fontSizeSpinEdit;
            resources.ApplyResources(_fontSizeItem, StringTable.DecodeString(5012));
            _fontSizeItem.Location = new Point(0, 44);
            _fontSizeItem.Name = StringTable.DecodeString(5012);
            _fontSizeItem.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
            _fontSizeItem.Size = new Size(326, 44);
            _fontSizeItem.TextAlignMode = TextAlignModeItem.CustomSize;
            _fontSizeItem.TextSize = new Size(100, 20);
            _fontSizeItem.TextToControlDistance = 5;
            // 
            // _generalTabPage
            // 
            resources.ApplyResources(_generalTabPage, StringTable.DecodeString(5016));
            _generalTabPage.Items.AddRange(new BaseLayoutItem[]
            {
                _startAutomaticallyItem,
                _autoCheckForUpdatesItem,
                _startModeItem
            });
            _generalTabPage.Location = new Point(0, 0);
            _generalTabPage.Name = StringTable.DecodeString(5016);
            _generalTabPage.Size = new Size(448, 212);
            // 
            // _startAutomaticallyItem
            // 
            _startAutomaticallyItem.Control = _startAutomaticallyCheckEdit;
            resources.ApplyResources(_startAutomaticallyItem, StringTable.DecodeString(5020));
            _startAutomaticallyItem.Location = new Point(0, 0);
            _startAutomaticallyItem.MinSize = new Size(340, 69);
            _startAutomaticallyItem.Name = StringTable.DecodeString(5020);
            _startAutomaticallyItem.Size = new Size(448, 69);
            _startAutomaticallyItem.SizeConstraintsType = SizeConstraintsType.Custom;
            _startAutomaticallyItem.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 10, 20);
            _startAutomaticallyItem.TextLocation = Locations.Bottom;
            _startAutomaticallyItem.TextSize = new Size(336, 13);
            // 
            // _autoCheckForUpdatesItem
            // 
            _autoCheckForUpdatesItem.Control = _autoCheckForUpdatesCheckEdit;
            resources.ApplyResources(_autoCheckForUpdatesItem, StringTable.DecodeString(5024));
            _autoCheckForUpdatesItem.Location = new Point(0, 113);
            _autoCheckForUpdatesItem.MinSize = new Size(340, 99);
            _autoCheckForUpdatesItem.Name = StringTable.DecodeString(5024);
            _autoCheckForUpdatesItem.Size = new Size(448, 99);
            _autoCheckForUpdatesItem.SizeConstraintsType = SizeConstraintsType.Custom;
            _autoCheckForUpdatesItem.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 60);
            _autoCheckForUpdatesItem.TextLocation = Locations.Bottom;
            _autoCheckForUpdatesItem.TextSize = new Size(336, 13);
            // 
            // _startModeItem
            // 
            _startModeItem.Control = _startModeComboBox;
            resources.ApplyResources(_startModeItem, StringTable.DecodeString(5028));
            _startModeItem.Location = new Point(0, 69);
            _startModeItem.Name = StringTable.DecodeString(5028);
            _startModeItem.Size = new Size(448, 44);
            _startModeItem.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 20);
            _startModeItem.TextAlignMode = TextAlignModeItem.AutoSize;
            _startModeItem.TextSize = new Size(101, 13);
            _startModeItem.TextToControlDistance = 5;
            // 
            // _soundsTabPage
            // 
            resources.ApplyResources(_soundsTabPage, StringTable.DecodeString(5032));
            _soundsTabPage.Items.AddRange(new BaseLayoutItem[]
            {
                _singleSoundItem,
                _repeatedSoundItem
            });
            _soundsTabPage.Location = new Point(0, 0);
            _soundsTabPage.Name = StringTable.DecodeString(5032);
            _soundsTabPage.Size = new Size(448, 212);
            // 
            // _singleSoundItem
            // 
            _singleSoundItem.Control = _singleSoundFileBrowserControl;
            resources.ApplyResources(_singleSoundItem, StringTable.DecodeString(5036));
            _singleSoundItem.Location = new Point(0, 0);
            _singleSoundItem.Name = StringTable.DecodeString(5036);
            _singleSoundItem.Size = new Size(448, 106);
            _singleSoundItem.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 10, 0);
            _singleSoundItem.TextLocation = Locations.Top;
            _singleSoundItem.TextSize = new Size(336, 13);
            // 
            // _repeatedSoundItem
            // 
            _repeatedSoundItem.Control = _repeatedSoundFileBrowserControl;
            resources.ApplyResources(_repeatedSoundItem, StringTable.DecodeString(5040));
            _repeatedSoundItem.Location = new Point(0, 106);
            _repeatedSoundItem.Name = StringTable.DecodeString(5040);
            _repeatedSoundItem.Size = new Size(448, 106);
            _repeatedSoundItem.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 10, 0);
            _repeatedSoundItem.TextLocation = Locations.Top;
            _repeatedSoundItem.TextSize = new Size(336, 13);
            // 
            // _calendarTabPage
            // 
            resources.ApplyResources(_calendarTabPage, StringTable.DecodeString(5044));
            _calendarTabPage.Items.AddRange(new BaseLayoutItem[]
            {
                _calendarOptionsItem
            });
            _calendarTabPage.Location = new Point(0, 0);
            _calendarTabPage.Name = StringTable.DecodeString(5044);
            _calendarTabPage.Size = new Size(448, 212);
            // 
            // _calendarOptionsItem
            // 
            _calendarOptionsItem.Control = _calendarPageOptionsControl;
            resources.ApplyResources(_calendarOptionsItem, StringTable.DecodeString(5048));
            _calendarOptionsItem.Location = new Point(0, 0);
            _calendarOptionsItem.Name = StringTable.DecodeString(5048);
            _calendarOptionsItem.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            _calendarOptionsItem.Size = new Size(448, 212);
            _calendarOptionsItem.TextSize = new Size(0, 0);
            _calendarOptionsItem.TextToControlDistance = 0;
            _calendarOptionsItem.TextVisible = false;
            // 
            // _hiddenTabPage
            // 
            resources.ApplyResources(_hiddenTabPage, StringTable.DecodeString(5052));
            _hiddenTabPage.Location = new Point(0, 0);
            _hiddenTabPage.Name = StringTable.DecodeString(5052);
            _hiddenTabPage.Size = new Size(448, 212);
            _hiddenTabPage.Visibility = LayoutVisibility.Never;
            // 
            // _restartProgramButton
            // 
            resources.ApplyResources(_restartProgramButton, StringTable.DecodeString(5056));
            _restartProgramButton.Name = StringTable.DecodeString(5056);
            _restartProgramButton.StyleController = _layoutControl;
            // 
            // _restartProgramLabel
            // 
            _restartProgramLabel.Control = _restartProgramButton;
            resources.ApplyResources(_restartProgramLabel, StringTable.DecodeString(5060));
            _restartProgramLabel.Location = new Point(0, 272);
            _restartProgramLabel.Name = StringTable.DecodeString(5060);
            _restartProgramLabel.Size = new Size(105, 26);
            _restartProgramLabel.TextSize = new Size(0, 0);
            _restartProgramLabel.TextToControlDistance = 0;
            _restartProgramLabel.TextVisible = false;
            // 
            // OptionsForm
            // 
            AcceptButton = _okButton;
            resources.ApplyResources(this, StringTable.DecodeString(48));
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _cancelButton;
            Controls.Add(_layoutControl);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringTable.DecodeString(5064);
            ShowIcon = false;
            ShowInTaskbar = false;
            ((ISupportInitialize)_layoutControl).EndInit();
            _layoutControl.ResumeLayout(false);
            ((ISupportInitialize)_fontSizeSpinEdit.Properties).EndInit();
            ((ISupportInitialize)_timeFormatComboBox.Properties).EndInit();
            ((ISupportInitialize)_languageComboBox.Properties).EndInit();
            ((ISupportInitialize)_skinComboBox.Properties).EndInit();
            ((ISupportInitialize)_startModeComboBox.Properties).EndInit();
            ((ISupportInitialize)_autoCheckForUpdatesCheckEdit.Properties).EndInit();
            ((ISupportInitialize)_startAutomaticallyCheckEdit.Properties).EndInit();
            ((ISupportInitialize)_layoutControlGroup).EndInit();
            ((ISupportInitialize)_okButtonItem).EndInit();
            ((ISupportInitialize)_cancelButtonItem).EndInit();
            ((ISupportInitialize)_buttonsEmptySpaceItem).EndInit();
            ((ISupportInitialize)_bottomEmptySpaceItem).EndInit();
            ((ISupportInitialize)_tabbedGroup).EndInit();
            ((ISupportInitialize)_appearanceTabPage).EndInit();
            ((ISupportInitialize)_skinItem).EndInit();
            ((ISupportInitialize)_languageItem).EndInit();
            ((ISupportInitialize)_timeFormatItem).EndInit();
            ((ISupportInitialize)_appearanceEmptySpaceItem).EndInit();
            ((ISupportInitialize)_labelRestartSettingsRequirement).EndInit();
            ((ISupportInitialize)_fontSizeItem).EndInit();
            ((ISupportInitialize)_generalTabPage).EndInit();
            ((ISupportInitialize)_startAutomaticallyItem).EndInit();
            ((ISupportInitialize)_autoCheckForUpdatesItem).EndInit();
            ((ISupportInitialize)_startModeItem).EndInit();
            ((ISupportInitialize)_soundsTabPage).EndInit();
            ((ISupportInitialize)_singleSoundItem).EndInit();
            ((ISupportInitialize)_repeatedSoundItem).EndInit();
            ((ISupportInitialize)_calendarTabPage).EndInit();
            ((ISupportInitialize)_calendarOptionsItem).EndInit();
            ((ISupportInitialize)_hiddenTabPage).EndInit();
            ((ISupportInitialize)_restartProgramLabel).EndInit();
            ResumeLayout(false);
        }
    }
}
