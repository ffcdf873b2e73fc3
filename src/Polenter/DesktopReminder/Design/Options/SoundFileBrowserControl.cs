/*
 * Hosts a file-name box with fixed-size browse, clear and play buttons so a user can pick a sound
 * file and preview it. The browse, clear and play buttons and text edits all route through
 * UpdateButtons, which derives button states and the play or stop icon from the current text and
 * whether the shared player field is playing. Playing uses the typed file or, when the box is
 * empty, DefaultFilename. Event handlers are attached only in OnLoad at run time, so nothing
 * reacts to clicks before the control loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Audio;
using Dialogs;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Polenter.DesktopReminder.Properties;

namespace Polenter.DesktopReminder.Design.Options {
    public class SoundFileBrowserControl : XtraUserControl {
        /// <summary>
        /// Holds the active player while a sound plays; StopPlaying resets it to null, so null
        /// means nothing has been started since the last stop.
        /// </summary>
        private SoundPlayer player;
        private IContainer components;
        private LayoutControl layoutControl;
        private LayoutControlGroup layoutControlGroup;
        private SimpleButton playButton;
        private SimpleButton browseButton;
        private TextEdit fileNameEdit;
        private LayoutControlItem fileNameItem;
        private LayoutControlItem browseItem;
        private LayoutControlItem playItem;
        private SimpleButton clearButton;
        private LayoutControlItem clearItem;
        /// <summary>
        /// Played instead of the typed name whenever the text box is empty or null.
        /// </summary>
        private string defaultFilename;

        public SoundFileBrowserControl() {
            this.InitializeComponent();
        }

        public string DefaultFilename {
            get { return this.defaultFilename; }
            set { this.defaultFilename = value; }
        }

        [Browsable(false)]
        [DefaultValue((string)null)]
        internal string FileName {
            get { return this.fileNameEdit.Text; }
            // Setting the text also raises TextChanged once events are attached, so buttons may be
            // refreshed twice; that is harmless.
            set {
                this.fileNameEdit.Text = value;
                this.UpdateButtons(this.IsPlaying());
            }
        }

        private void AttachEvents() {
            this.browseButton.Click += new EventHandler(this.BrowseButtonClick);
            this.clearButton.Click += new EventHandler(this.ClearButtonClick);
            this.playButton.Click += new EventHandler(this.PlayButtonClick);
            this.fileNameEdit.TextChanged += new EventHandler(this.FileNameEditTextChanged);
        }

        private void FileNameEditTextChanged(object sender, EventArgs e) {
            this.UpdateButtons(this.IsPlaying());
        }

        /// <summary>
        /// The play button toggles: the same click stops a running sound or starts a new one.
        /// </summary>
        private void PlayButtonClick(object sender, EventArgs e) {
            if( this.IsPlaying() )
                this.StopPlaying();
            else
                this.Play();
        }

        private bool IsPlaying() {
            return this.player != null && this.player.IsPlaying();
        }

        private void Play() {
            // Any earlier player is stopped and dropped first, so at most one player is referenced
            // at a time.
            this.StopPlaying();
            this.player = new SoundPlayer();
            this.UpdateButtons(true);

            // Example: an empty box with DefaultFilename "chime.wav" plays "chime.wav".
            string fileName = string.IsNullOrEmpty(this.FileName) ? this.DefaultFilename : this.FileName;
            if( this.player.PlayToEnd(fileName) ) {
                this.StopPlaying();
                return;
            }

            // Reached only when PlayToEnd returns false; the player is released before the error
            // names the file that failed.
            this.StopPlaying();
            string message = string.Format(Resources.Errors_FileXIsInvalid, (object)fileName);
            MessageDialogs.ShowMessage(message);
        }

        private void StopPlaying() {
            if( this.player != null ) {
                this.player.Stop();
                this.player = null;
            }
            this.UpdateButtons(this.IsPlaying());
        }

        private void UpdateButtons(bool playing) {
            this.browseButton.Enabled = !playing;
            this.clearButton.Enabled = !playing && this.FileName.Length > 0;
            // Play stays enabled for an empty box because the default file is used then; a typed
            // path that does not exist disables it.
            this.playButton.Enabled = string.IsNullOrEmpty(this.FileName) || File.Exists(this.FileName);
            if( playing )
                this.playButton.Image = (Image)Resources.StopHS;
            else
                this.playButton.Image = (Image)Resources.PlayHS;
        }

        private void ClearButtonClick(object sender, EventArgs e) {
            this.FileName = string.Empty;
            this.UpdateButtons(this.IsPlaying());
        }

        private void BrowseButtonClick(object sender, EventArgs e) {
            using( OpenFileDialog dialog = new OpenFileDialog() ) {
                dialog.Filter = GetFilter();
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                dialog.InitialDirectory = this.GetInitialDirectory();
                if( dialog.ShowDialog() != DialogResult.OK )
                    return;
                this.FileName = dialog.FileName;
                this.UpdateButtons(this.IsPlaying());
            }
        }

        /// <summary>
        /// Unlike StopPlaying, this keeps the player reference and leaves the buttons unchanged.
        /// </summary>
        public void Stop() {
            if( this.player != null )
                this.player.Stop();
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // In the designer no handlers are wired and no button state is computed.
            if( base.DesignMode )
                return;
            this.AttachEvents();
            this.UpdateButtons(this.IsPlaying());
        }

        private string GetInitialDirectory() {
            try {
                // If the typed path cannot be parsed and this throws, the user's Personal folder
                // is offered instead.
                return Path.GetDirectoryName(this.FileName);
            } catch {
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
        }

        private static string GetFilter() {
            // The filter pattern is filled with the sound-files and all-files captions.
            string filter = string.Format(Resources3.StringTable.DecodeString(5068), (object)Resources.Captions_SoundFiles, (object)Resources.Captions_AllFiles);
            return filter;
        }

        protected override void Dispose(bool disposing) {
            if( disposing && this.components != null )
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box spans x 0–453, followed by browse at 453, clear at 483 and play at 513,
        /// each button fixed at 30 by 27.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SoundFileBrowserControl));
            this.layoutControl = new LayoutControl();
            this.clearButton = new SimpleButton();
            this.playButton = new SimpleButton();
            this.browseButton = new SimpleButton();
            this.fileNameEdit = new TextEdit();
            this.layoutControlGroup = new LayoutControlGroup();
            this.fileNameItem = new LayoutControlItem();
            this.browseItem = new LayoutControlItem();
            this.playItem = new LayoutControlItem();
            this.clearItem = new LayoutControlItem();
            ((ISupportInitialize)this.layoutControl).BeginInit();
            this.layoutControl.SuspendLayout();
            ((ISupportInitialize)this.fileNameEdit.Properties).BeginInit();
            ((ISupportInitialize)this.layoutControlGroup).BeginInit();
            ((ISupportInitialize)this.fileNameItem).BeginInit();
            ((ISupportInitialize)this.browseItem).BeginInit();
            ((ISupportInitialize)this.playItem).BeginInit();
            ((ISupportInitialize)this.clearItem).BeginInit();
            base.SuspendLayout();

            resources.ApplyResources(this.layoutControl, Resources3.StringTable.DecodeString(88));
            this.layoutControl.Controls.Add(this.clearButton);
            this.layoutControl.Controls.Add(this.playButton);
            this.layoutControl.Controls.Add(this.browseButton);
            this.layoutControl.Controls.Add(this.fileNameEdit);
            this.layoutControl.Name = Resources3.StringTable.DecodeString(88);
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle?(new Rectangle(1117, 222, 250, 350));
            this.layoutControl.Root = this.layoutControlGroup;

            resources.ApplyResources(this.clearButton, Resources3.StringTable.DecodeString(5072));
            this.clearButton.Image = (Image)resources.GetObject(Resources3.StringTable.DecodeString(5076));
            this.clearButton.Name = Resources3.StringTable.DecodeString(5072);
            this.clearButton.StyleController = this.layoutControl;

            resources.ApplyResources(this.playButton, Resources3.StringTable.DecodeString(5080));
            this.playButton.Image = (Image)Resources.PlayHS;
            this.playButton.Name = Resources3.StringTable.DecodeString(5080);
            this.playButton.StyleController = this.layoutControl;

            resources.ApplyResources(this.browseButton, Resources3.StringTable.DecodeString(5084));
            this.browseButton.Image = (Image)resources.GetObject(Resources3.StringTable.DecodeString(5088));
            this.browseButton.Name = Resources3.StringTable.DecodeString(5084);
            this.browseButton.StyleController = this.layoutControl;

            resources.ApplyResources(this.fileNameEdit, Resources3.StringTable.DecodeString(5092));
            this.fileNameEdit.Name = Resources3.StringTable.DecodeString(5092);
            this.fileNameEdit.Properties.AccessibleDescription = resources.GetString(Resources3.StringTable.DecodeString(5096));
            this.fileNameEdit.Properties.AccessibleName = resources.GetString(Resources3.StringTable.DecodeString(5100));
            this.fileNameEdit.Properties.AutoHeight = (bool)resources.GetObject(Resources3.StringTable.DecodeString(5104));
            this.fileNameEdit.Properties.Mask.AutoComplete = (DevExpress.XtraEditors.Mask.AutoCompleteType)resources.GetObject(Resources3.StringTable.DecodeString(5108));
            this.fileNameEdit.Properties.Mask.BeepOnError = (bool)resources.GetObject(Resources3.StringTable.DecodeString(5112));
            this.fileNameEdit.Properties.Mask.EditMask = resources.GetString(Resources3.StringTable.DecodeString(5116));
            this.fileNameEdit.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject(Resources3.StringTable.DecodeString(5120));
            this.fileNameEdit.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject(Resources3.StringTable.DecodeString(5124));
            this.fileNameEdit.Properties.Mask.PlaceHolder = (char)resources.GetObject(Resources3.StringTable.DecodeString(5128));
            this.fileNameEdit.Properties.Mask.SaveLiteral = (bool)resources.GetObject(Resources3.StringTable.DecodeString(5132));
            this.fileNameEdit.Properties.Mask.ShowPlaceHolders = (bool)resources.GetObject(Resources3.StringTable.DecodeString(5136));
            this.fileNameEdit.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject(Resources3.StringTable.DecodeString(5140));
            this.fileNameEdit.Properties.NullValuePrompt = resources.GetString(Resources3.StringTable.DecodeString(5144));
            this.fileNameEdit.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject(Resources3.StringTable.DecodeString(5148));
            this.fileNameEdit.StyleController = this.layoutControl;

            resources.ApplyResources(this.layoutControlGroup, Resources3.StringTable.DecodeString(96));
            this.layoutControlGroup.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroup.GroupBordersVisible = false;
            this.layoutControlGroup.Items.AddRange(new BaseLayoutItem[] { this.fileNameItem, this.browseItem, this.playItem, this.clearItem });
            this.layoutControlGroup.Location = new Point(0, 0);
            this.layoutControlGroup.Name = Resources3.StringTable.DecodeString(96);
            this.layoutControlGroup.Size = new Size(563, 47);
            this.layoutControlGroup.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup.TextVisible = false;

            this.fileNameItem.Control = this.fileNameEdit;
            resources.ApplyResources(this.fileNameItem, Resources3.StringTable.DecodeString(5152));
            this.fileNameItem.Location = new Point(0, 0);
            this.fileNameItem.Name = Resources3.StringTable.DecodeString(5152);
            this.fileNameItem.Size = new Size(453, 27);
            this.fileNameItem.TextSize = new Size(0, 0);
            this.fileNameItem.TextToControlDistance = 0;
            this.fileNameItem.TextVisible = false;

            this.browseItem.Control = this.browseButton;
            resources.ApplyResources(this.browseItem, Resources3.StringTable.DecodeString(5156));
            this.browseItem.Location = new Point(453, 0);
            this.browseItem.MaxSize = new Size(30, 27);
            this.browseItem.MinSize = new Size(30, 27);
            this.browseItem.Name = Resources3.StringTable.DecodeString(5156);
            this.browseItem.Size = new Size(30, 27);
            this.browseItem.SizeConstraintsType = SizeConstraintsType.Custom;
            this.browseItem.TextSize = new Size(0, 0);
            this.browseItem.TextToControlDistance = 0;
            this.browseItem.TextVisible = false;

            this.playItem.Control = this.playButton;
            resources.ApplyResources(this.playItem, Resources3.StringTable.DecodeString(5160));
            this.playItem.Location = new Point(513, 0);
            this.playItem.MaxSize = new Size(30, 27);
            this.playItem.MinSize = new Size(30, 27);
            this.playItem.Name = Resources3.StringTable.DecodeString(5160);
            this.playItem.Size = new Size(30, 27);
            this.playItem.SizeConstraintsType = SizeConstraintsType.Custom;
            this.playItem.TextSize = new Size(0, 0);
            this.playItem.TextToControlDistance = 0;
            this.playItem.TextVisible = false;

            this.clearItem.Control = this.clearButton;
            resources.ApplyResources(this.clearItem, Resources3.StringTable.DecodeString(5164));
            this.clearItem.Location = new Point(483, 0);
            this.clearItem.MaxSize = new Size(30, 27);
            this.clearItem.MinSize = new Size(30, 27);
            this.clearItem.Name = Resources3.StringTable.DecodeString(5164);
            this.clearItem.Size = new Size(30, 27);
            this.clearItem.SizeConstraintsType = SizeConstraintsType.Custom;
            this.clearItem.TextSize = new Size(0, 0);
            this.clearItem.TextToControlDistance = 0;
            this.clearItem.TextVisible = false;

            resources.ApplyResources(this, Resources3.StringTable.DecodeString(48));
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.layoutControl);
            base.Name = Resources3.StringTable.DecodeString(5168);
            ((ISupportInitialize)this.layoutControl).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((ISupportInitialize)this.fileNameEdit.Properties).EndInit();
            ((ISupportInitialize)this.layoutControlGroup).EndInit();
            ((ISupportInitialize)this.fileNameItem).EndInit();
            ((ISupportInitialize)this.browseItem).EndInit();
            ((ISupportInitialize)this.playItem).EndInit();
            ((ISupportInitialize)this.clearItem).EndInit();
            base.ResumeLayout(false);
        }
    }
}
