/*
 * Tests for the options dialog, the start-with-the-system registry value, the Pro prompt on locked
 * tabs and the sound profile controls. Each test drives the real forms through private fields and
 * handlers, using the reflection helpers Field, Invoke and Click defined at the end of the class.
 * ShowOptions opens OptionsForm modally and runs the test's action while it is open; the action
 * must close the form, and any exception it throws is rethrown after the dialog returns.
 * SettingsSnapshot wraps every test that writes Settings.Default, so saved values, the global skin
 * and the license status go back to what they were.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Events;
using ch;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Microsoft.Win32;
using Polenter.DesktopReminder.Appearance;
using Polenter.DesktopReminder.Design.Licensing;
using Polenter.DesktopReminder.Design.Options;
using Polenter.DesktopReminder.Design.Sounds;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using ProfileModels;
using Reminders;
using Skins;
using SoundProfiles;
using TimeEvents;
using Xunit;
using StringTable = Resources3.StringTable;

namespace Reminder.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void OptionsChosenInTheFormAreInSettingsAfterOkAndShownByANewForm()
        {
            // Needed here and not only inside ShowOptions, because the skin service is read from
            // AppServices before the first dialog opens.
            TestApp.RegisterServices();
            // The snapshot reads the settings when it is constructed, so the values restored on
            // dispose are the ones from before this using block.
            using (new SettingsSnapshot())
            {
                var skin = AppServices.Instance.GetService<SkinSettings>();
                // First works only if at least two skins are installed; with one skin no name
                // differs and First throws InvalidOperationException.
                var otherSkin = skin.GetSkinNames().First(n => n != skin.GetSkinName());
                // The value is the opposite of the stored one, so the assertion after OK can only
                // pass if the form really wrote the checkbox back.
                var autoCheck = !Settings.Default.AutoCheckForUpdates;
                // Filled inside the first dialog from the combo texts and compared with what the
                // second dialog shows, because the stored culture strings need not match the
                // combo's display text.
                string language = null, timeFormat = null;

                ShowOptions(form =>
                {
                    // Index 2 is later compared with Settings.Default.StartMode, so the combo's
                    // item index is stored as the start mode value.
                    Field<ComboBoxEdit>(form, "_startModeComboBox").SelectedIndex = 2;
                    Field<CheckEdit>(form, "_autoCheckForUpdatesCheckEdit").Checked = autoCheck;
                    Field<SpinEdit>(form, "_fontSizeSpinEdit").Value = 13;
                    var languages = Field<ComboBoxEdit>(form, "_languageComboBox");
                    // The last item is used so the choice differs from a first-item default; its
                    // Text is read after EditValue is set, which is the form the second dialog
                    // must show again.
                    languages.EditValue = languages.Properties.Items[languages.Properties.Items.Count - 1];
                    language = languages.Text;
                    var formats = Field<ComboBoxEdit>(form, "_timeFormatComboBox");
                    // Item 3 requires the format list to have at least four entries.
                    formats.EditValue = formats.Properties.Items[3];
                    timeFormat = formats.Text;
                    Field<ImageComboBoxEdit>(form, "_skinComboBox").EditValue = otherSkin;
                    // Every field is set before OK, since OK is what copies the controls into the
                    // settings and closes the modal form.
                    Click(form, "_okButton");
                });

                Assert.Equal(2, Settings.Default.StartMode);
                Assert.Equal(autoCheck, Settings.Default.AutoCheckForUpdates);
                // The literal is decimal because FontSize is compared as a decimal; 13 as an int
                // would not be equal.
                Assert.Equal(13m, Settings.Default.FontSize);
                Assert.Equal(otherSkin, Settings.Default.SkinName);
                // Checked apart from the stored name, because OK must also apply the skin to the
                // global look and feel, not only save it.
                Assert.Equal(otherSkin, UserLookAndFeel.Default.SkinName);
                // Culture values are checked only for being set, since their stored form is not
                // the combo text captured above.
                Assert.False(string.IsNullOrEmpty(Settings.Default.UICulture));
                Assert.False(string.IsNullOrEmpty(Settings.Default.Culture));

                // The six control values are copied while the second form is open and compared
                // only after it has closed.
                object[] shown = null;
                ShowOptions(form =>
                {
                    shown = new object[]
                    {
                        Field<ComboBoxEdit>(form, "_startModeComboBox").SelectedIndex,
                        Field<CheckEdit>(form, "_autoCheckForUpdatesCheckEdit").Checked,
                        Field<SpinEdit>(form, "_fontSizeSpinEdit").Value,
                        Field<ComboBoxEdit>(form, "_languageComboBox").Text,
                        Field<ComboBoxEdit>(form, "_timeFormatComboBox").Text,
                        Field<ImageComboBoxEdit>(form, "_skinComboBox").EditValue
                    };
                    // Cancel rather than OK, so that reading the values cannot write anything
                    // back.
                    Click(form, "_cancelButton");
                });
                // The arrays are compared element by element with boxed values, so the types must
                // match as well: SelectedIndex is the int 2 and SpinEdit.Value is the decimal 13m.
                Assert.Equal(new object[] { 2, autoCheck, 13m, language, timeFormat, otherSkin }, shown);
            }
        }

        [Fact]
        public void CancelPutsBackTheSkinThatWasPickedInTheDialog()
        {
            TestApp.RegisterServices();
            using (new SettingsSnapshot())
            {
                // The skin service is read before any dialog, so before holds the skin that is
                // active at the start.
                var skin = AppServices.Instance.GetService<SkinSettings>();
                var before = skin.GetSkinName();
                var otherSkin = skin.GetSkinNames().First(n => n != before);
                string whilePicked = null;

                ShowOptions(form =>
                {
                    Field<ImageComboBoxEdit>(form, "_skinComboBox").EditValue = otherSkin;
                    // Read while the dialog is still open, which shows that picking a skin
                    // previews it at once.
                    whilePicked = UserLookAndFeel.Default.SkinName;
                    Click(form, "_cancelButton");
                });

                Assert.Equal(otherSkin, whilePicked);
                // After Cancel the global skin must be the one from before the dialog, not the
                // previewed one.
                Assert.Equal(before, UserLookAndFeel.Default.SkinName);
            }
        }

        [Fact]
        public void AppearanceTabOpensAfterARestartWithAnotherFontSize()
        {
            // DefaultFont is a global that ApplyDefaultFont changes; the finally block below puts
            // it back even if an assertion fails.
            var font = AppearanceObject.DefaultFont;
            using (new SettingsSnapshot())
            {
                try
                {
                    // Setting the size and then applying it reproduces a start with a saved font
                    // size rather than a change made inside the dialog.
                    Settings.Default.FontSize = 14;
                    FontSettings.ApplyDefaultFont(); // as the next start does
                    // Counts Layout events of the form's layout control, raised while the
                    // Appearance tab is shown.
                    var layouts = 0;
                    ShowOptions(form =>
                    {
                        // An endless layout is cut off at the 100th, so that the timer can close the form.
                        var layout = Field<LayoutControl>(form, "_layoutControl");
                        // At the 100th event layout is suspended so the loop stops; the count then
                        // stays at 100 and the InRange check below fails instead of the test
                        // hanging.
                        layout.Layout += (s, e) => { if (++layouts == 100) layout.SuspendLayout(); };
                        Field<TabbedControlGroup>(form, "_tabbedGroup").SelectedTabPage = Field<LayoutControlGroup>(form, "_appearanceTabPage");
                        // A Windows Forms timer ticks on the UI thread, which here is the modal
                        // dialog's message loop, so it fires while ShowDialog is blocked.
                        var timer = new Timer { Interval = 500 };
                        // The timer is disposed before the click so a second tick cannot try to
                        // cancel a form that is already closed.
                        timer.Tick += (s, e) => { timer.Dispose(); Click(form, "_cancelButton"); };
                        timer.Start();
                    });
                    // At least one layout shows the tab was laid out; fewer than 100 shows the
                    // layout came to rest.
                    Assert.InRange(layouts, 1, 99);
                }
                finally
                {
                    AppearanceObject.DefaultFont = font;
                }
            }
        }

        [Fact]
        public void StartWithTheSystemWritesAndThenRemovesItsRegistryValue()
        {
            // The Run key that Windows always has; Mono's registry starts without it.
            var runKey = StringTable.MdSjGGxXpi(4836);
            var valueName = StringTable.DecodeString(4852);
            // Records whether the test made the Run key itself, so the finally block deletes only
            // a key that did not exist before.
            var created = false;
            // OpenSubKey without a writable flag opens read-only and returns null when the key is
            // missing.
            using (var key = Registry.CurrentUser.OpenSubKey(runKey))
            {
                if (key == null)
                {
                    // Only the key's existence is needed, so the handle from CreateSubKey is
                    // disposed at once.
                    Registry.CurrentUser.CreateSubKey(runKey).Dispose();
                    created = true;
                }
            }
            try
            {
                using (new SettingsSnapshot())
                {
                    // A specific culture for the time format, as Windows always has one.
                    Settings.Default.Culture = "en-US";
                    // Ticking the checkbox and pressing OK is expected to write the start-up value
                    // under the Run key.
                    ShowOptions(form =>
                    {
                        Field<CheckEdit>(form, "_startAutomaticallyCheckEdit").Checked = true;
                        Click(form, "_okButton");
                    });
                    // ReadValue opens the key anew, so the check sees what was written to the
                    // registry, not a cached value.
                    Assert.NotNull(ReadValue(runKey, valueName));

                    ShowOptions(form =>
                    {
                        // The same checkbox cleared and confirmed must remove the value again.
                        Field<CheckEdit>(form, "_startAutomaticallyCheckEdit").Checked = false;
                        Click(form, "_okButton");
                    });
                    Assert.Null(ReadValue(runKey, valueName));
                }
            }
            finally
            {
                // DeleteSubKeyTree removes the key together with any values the test left in it.
                if (created) Registry.CurrentUser.DeleteSubKeyTree(runKey);
            }
        }

        [Fact]
        public void FreeUserChoosingTheSoundsOrCalendarTabGetsTheProDialog()
        {
            // The snapshot restores IsProActive and resets the license status on dispose, so this
            // test starts and ends with the stored license state.
            using (new SettingsSnapshot())
            using (var proDialogs = new ProDialogCounter())
            {
                ShowOptions(form =>
                {
                    // Sounds and Calendar are expected to raise the Pro dialog and General not,
                    // which gives the count of 2 asserted below.
                    var tabs = Field<TabbedControlGroup>(form, "_tabbedGroup");
                    tabs.SelectedTabPage = Field<LayoutControlGroup>(form, "_soundsTabPage");
                    // Switching to General between the two locked tabs makes sure each locked tab
                    // is selected from an unlocked one.
                    tabs.SelectedTabPage = Field<LayoutControlGroup>(form, "_generalTabPage");
                    tabs.SelectedTabPage = Field<LayoutControlGroup>(form, "_calendarTabPage");
                    // ProDialogCounter closes each Pro dialog from its timer, so the dialog cannot
                    // block the next tab switch.
                    Click(form, "_cancelButton");
                });

                Assert.Equal(2, proDialogs.Count);
            }
        }

        [Fact]
        public void ProfileWithAnEndTimeResetsToTheDefaultAfterItAndTheSoundsFollow()
        {
            using (new SettingsSnapshot())
            {
                // The controller gets ManualTicks instead of a real clock, so the test decides
                // which time the controller sees.
                var ticks = new ManualTicks();
                var controller = new SoundProfileController { Clock = ticks };
                // The sound player watches the controller, so its playback state should follow
                // every profile change.
                var sounds = new ReminderSounds { Watcher = controller };
                var until = new DateTime(2026, 5, 6, 18, 0, 0);
                var quiet = new SoundProfile();
                quiet.SetMode(ProfileMode.Muted);
                quiet.SetValidUntil(until);

                controller.SetProfile(quiet);
                // One second before the end time the muted profile is still valid; the setting
                // stores the mode as a uint.
                ticks.Raise(until.AddSeconds(-1));
                Assert.Equal(ProfileMode.Muted, sounds.GetPlaybackState());
                Assert.Equal((uint) ProfileMode.Muted, Settings.Default.SoundProfileMode);

                // One second after the end the profile goes back to Normal, and Normal is stored
                // as 0.
                ticks.Raise(until.AddSeconds(1));
                Assert.Equal(ProfileMode.Normal, controller.GetProfile().GetMode());
                Assert.Equal(ProfileMode.Normal, sounds.GetPlaybackState());
                Assert.Equal(0u, Settings.Default.SoundProfileMode);
            }
        }

        [Fact]
        public void FreeUsersProfileChoiceIsNotSaved()
        {
            using (new SettingsSnapshot())
            {
                // Registered inside the snapshot, so the license status reset on dispose also
                // covers what this test does.
                TestApp.RegisterServices();
                var controller = AppServices.Instance.GetService<SoundProfileController>();
                // Starts from a default profile, whose mode is Normal.
                controller.SetProfile(new SoundProfile());
                // The selector gets a shown host so its controls have handles before the list box
                // and button are used.
                using (var host = new Form { ShowInTaskbar = false })
                using (var selector = new SoundProfilSelectorControl())
                {
                    host.Controls.Add(selector);
                    host.Show();
                    // The list index is the ProfileMode value cast to int, so the list order
                    // follows the enum.
                    Field<ImageListBoxControl>(selector, "_imageListBox").SelectedIndex = (int) ProfileMode.Repeated;
                    Click(selector, "_okButton");
                }

                // Without Pro the OK does not apply the choice: the mode stays Normal and the
                // stored value stays 0.
                Assert.Equal(ProfileMode.Normal, controller.GetProfile().GetMode());
                Assert.Equal(0u, Settings.Default.SoundProfileMode);
            }
        }

        [Fact]
        public void SoundButtonDropsDownTheProfileSelectorAndItsGlyphAndHintFollowTheProfile()
        {
            using (new SettingsSnapshot())
            using (var main = new UpdateTests.MainFormUnderTest())
            {
                var controller = AppServices.Instance.GetService<SoundProfileController>();
                // Join is given the controller's ProfileChanged event and the form's
                // RefreshSoundModeButton, so every SetProfile below has to refresh the button's
                // hint.
                main.Join(controller, "ProfileChanged", "RefreshSoundModeButton");
                // The popup is built by a private method; it has to exist before DropDownControl
                // is read.
                Invoke(main.Form, "CreateSoundProfilePopup");
                var soundButton = Field<DevExpress.XtraBars.BarButtonItem>(main.Form, "soundButton");
                var popup = (DevExpress.XtraBars.PopupControlContainer) soundButton.DropDownControl;
                var hints = new System.Collections.Generic.List<string>();
                try
                {
                    // The order Muted, Repeated, Normal matches the expected hints BeQuiet,
                    // RepeatSound and SingleSound.
                    foreach (var mode in new[] { ProfileMode.Muted, ProfileMode.Repeated, ProfileMode.Normal })
                    {
                        var profile = new SoundProfile();
                        profile.SetMode(mode);
                        controller.SetProfile(profile);
                        hints.Add(soundButton.Hint);
                    }
                }
                finally
                {
                    // Back to a default profile even when the loop throws, so a muted profile does
                    // not carry over into other tests.
                    controller.SetProfile(new SoundProfile());
                }

                // The selector inside the popup must point back at that same popup as its
                // container.
                Assert.Same(popup, popup.Controls.OfType<SoundProfilSelectorControl>().Single().PopupContainer);
                Assert.Equal(new[] { Resources.SoundMode_BeQuiet, Resources.SoundMode_RepeatSound, Resources.SoundMode_SingleSound }, hints);
            }
        }

        [Fact]
        public void TheSoundDropDownOfTheQuickAccessBarShowsTheStoredProfile()
        {
            using (new SettingsSnapshot())
            using (var counter = new ProDialogCounter())
            {
                var form = DatabaseFileTests.ShowMainForm();
                var controller = AppServices.Instance.GetService<SoundProfileController>();
                var muted = new SoundProfile();
                muted.SetMode(ProfileMode.Muted);
                controller.SetProfile(muted);
                var soundButton = Field<DevExpress.XtraBars.BarButtonItem>(form, "soundButton");
                var popup = (DevExpress.XtraBars.PopupControlContainer) soundButton.DropDownControl;
                // Finds the quick-access ToolStrip item whose Tag links to soundButton; Single
                // throws if there is no such item or more than one.
                var view = form.Ribbon.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripDropDownItem>())
                    .Single(i => i.Tag is DevExpress.XtraBars.BarItemLink && ((DevExpress.XtraBars.BarItemLink) i.Tag).Item == soundButton);
                form.Show();
                try
                {
                    // Opening the drop-down from the tool strip item and then pumping messages
                    // lets the popup show and fill its selector.
                    view.ShowDropDown();
                    Application.DoEvents();
                    var selector = popup.Controls.OfType<SoundProfilSelectorControl>().Single();
                    // The stored Muted profile must be preselected, as its enum value is the list
                    // index.
                    Assert.Equal((int) ProfileMode.Muted, Field<ImageListBoxControl>(selector, "_imageListBox").SelectedIndex);
                    popup.HidePopup();
                    Application.DoEvents();
                }
                finally
                {
                    controller.SetProfile(new SoundProfile());
                    // Resets the profile and closes the main form even when an assertion above
                    // fails.
                    TestApp.CloseMainForm(form);
                }
                // Exactly one Pro dialog was closed by the counter during this test.
                Assert.Equal(1, counter.Count);
            }
        }

        /// <summary>
        /// Shows the options form as ShowOptionsClick does; the action runs while it is open and
        /// must close it.
        /// </summary>
        private static void ShowOptions(Action<OptionsForm> action)
        {
            // Done for every dialog, so callers need not register services first.
            TestApp.RegisterServices();
            // Holds an exception thrown inside the callback; an exception there would otherwise
            // unwind through the modal loop.
            Exception error = null;
            using (var answer = new DialogAnswer<OptionsForm>(form =>
                {
                    // On failure DialogResult is set to Cancel, which in Windows Forms closes a
                    // modal form, so ShowDialog returns instead of hanging.
                    try { action(form); }
                    catch (Exception ex) { error = ex; form.DialogResult = DialogResult.Cancel; }
                }))
            using (var form = new OptionsForm())
            {
                // ShowDialog blocks until the action, or the error path, closes the form.
                form.ShowDialog();
                // Confirms the callback ran, not that the form closed some other way.
                Assert.True(answer.Answered);
            }
            // Rethrown after the form is disposed; the original exception stays available as
            // InnerException.
            if (error != null) throw new Exception("while the options were open", error);
        }

        private static object ReadValue(string keyName, string valueName)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(keyName))
            {
                // Null when either the key or the value is missing, so callers can assert on
                // presence with a single call.
                return key == null ? null : key.GetValue(valueName);
            }
        }

        internal static T Field<T>(object owner, string name)
        {
            // Looks up an instance field on the object's runtime type; a wrong name gives a
            // NullReferenceException and a wrong T an InvalidCastException.
            return (T) owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        internal static void Invoke(object owner, string method)
        {
            // Calls a private parameterless instance method, with no arguments.
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, null);
        }

        internal static void Click(object owner, string buttonField)
        {
            // PerformClick raises the button's Click as a user click would, including any
            // DialogResult the button carries.
            Field<SimpleButton>(owner, buttonField).PerformClick();
        }

        /// <summary>
        /// A time notifier that raises events only when the test calls Raise, and then only the
        /// per-second event.
        /// </summary>
        private class ManualTicks : ITimeNotifier
        {
            public event EventHandler<TimeTickEventArgs> NewSecondHasCome;
            public event EventHandler<TimeTickEventArgs> NewMinuteHasCome;
            public event EventHandler<TimeTickEventArgs> NewDayHasCome;
            public bool Enabled { get; set; }

            public void Raise(DateTime time)
            {
                // Called without a null check, so the controller must have subscribed to
                // NewSecondHasCome before Raise.
                NewSecondHasCome(this, new TimeTickEventArgs(time));
            }
        }

        /// <summary>
        /// Counts and closes the Pro dialogs shown while it lives.
        /// </summary>
        private sealed class ProDialogCounter : IDisposable
        {
            /// <summary>
            /// Polls every 50 ms; on the UI thread it also ticks inside modal dialogs.
            /// </summary>
            private readonly Timer timer = new Timer { Interval = 50 };
            public int Count;

            public ProDialogCounter()
            {
                timer.Tick += (s, e) =>
                {
                    // Takes at most one visible Pro dialog per tick, so two dialogs at once take
                    // two ticks.
                    var dialog = Application.OpenForms.OfType<ActivateProForm>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    Count++;
                    dialog.Close();
                };
                timer.Start();
            }

            public void Dispose()
            {
                // Disposing the timer stops polling; any later dialog is neither counted nor
                // closed.
                timer.Dispose();
            }
        }

        /// <summary>
        /// Puts back the settings the options and sound tests change.
        /// </summary>
        internal sealed class SettingsSnapshot : IDisposable
        {
            /// <summary>
            /// Settings keys read and written through the settings indexer; only these are
            /// restored.
            /// </summary>
            private static readonly string[] Names =
            {
                "StartMode", "AutoCheckForUpdates", "FontSize", "UICulture", "Culture", "SkinName", "SingleSoundFile",
                "RepeatedSoundFile", "VisibleTimeStart", "FirstDayOfWeek2", "SoundProfileMode", "SoundProfileValidUntil",
                "UpdateVersion", "UpdateUrl", "UpdateLastCheck", "IsProActive"
            };
            /// <summary>
            /// Field initializers run on construction, so the values are captured when the snapshot
            /// is created.
            /// </summary>
            private readonly object[] values = Names.Select(n => Settings.Default[n]).ToArray();
            private readonly string skinName = UserLookAndFeel.Default.SkinName;

            public void Dispose()
            {
                // Writes each saved value back under its own key, then saves, so the settings file
                // on disk matches the state from before.
                for (var i = 0; i < Names.Length; i++) Settings.Default[Names[i]] = values[i];
                Settings.Default.Save();
                // The global skin is restored separately, because a Cancel can leave a preview
                // active that the settings do not reflect.
                UserLookAndFeel.Default.SkinName = skinName;
                // Resets the license singleton's status after the settings, including IsProActive,
                // have been put back.
                Licensing4.LicenseBase.Instance().ResetStatus();
            }
        }
    }
}
