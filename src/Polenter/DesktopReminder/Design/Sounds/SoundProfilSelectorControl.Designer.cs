using Resources3;
namespace Polenter.DesktopReminder.Design.Sounds
{
    partial class SoundProfilSelectorControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl _layoutControl;
        private DevExpress.XtraEditors.TimeEdit _relativeTime;
        private DevExpress.XtraEditors.ImageListBoxControl _imageListBox;
        private DevExpress.Utils.ImageCollection _imageCollection;
        private DevExpress.XtraLayout.LayoutControlGroup _layoutRoot;
        private DevExpress.XtraLayout.LayoutControlItem _listItem;
        private DevExpress.XtraLayout.LayoutControlItem _timeItem;
        private DevExpress.XtraEditors.SimpleButton _cancelButton;
        private DevExpress.XtraEditors.SimpleButton _okButton;
        private DevExpress.XtraEditors.CheckEdit _preview;
        private DevExpress.XtraLayout.LayoutControlItem _previewItem;
        private DevExpress.XtraLayout.LayoutControlItem _okItem;
        private DevExpress.XtraLayout.LayoutControlItem _cancelItem;
        private DevExpress.XtraLayout.EmptySpaceItem _emptySpace;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoundProfilSelectorControl));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this._layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this._cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this._okButton = new DevExpress.XtraEditors.SimpleButton();
            this._preview = new DevExpress.XtraEditors.CheckEdit();
            this._relativeTime = new DevExpress.XtraEditors.TimeEdit();
            this._imageListBox = new DevExpress.XtraEditors.ImageListBoxControl();
            this._imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this._layoutRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this._listItem = new DevExpress.XtraLayout.LayoutControlItem();
            this._timeItem = new DevExpress.XtraLayout.LayoutControlItem();
            this._previewItem = new DevExpress.XtraLayout.LayoutControlItem();
            this._okItem = new DevExpress.XtraLayout.LayoutControlItem();
            this._cancelItem = new DevExpress.XtraLayout.LayoutControlItem();
            this._emptySpace = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this._layoutControl)).BeginInit();
            this._layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._preview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._relativeTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._imageListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._listItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._timeItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._previewItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._okItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cancelItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._emptySpace)).BeginInit();
            this.SuspendLayout();
            // 
            // _layoutControl
            // 
            resources.ApplyResources(this._layoutControl, StringTable.DecodeString(88));
            this._layoutControl.Controls.Add(this._cancelButton);
            this._layoutControl.Controls.Add(this._okButton);
            this._layoutControl.Controls.Add(this._preview);
            this._layoutControl.Controls.Add(this._relativeTime);
            this._layoutControl.Controls.Add(this._imageListBox);
            this._layoutControl.Name = StringTable.DecodeString(88);
            this._layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1186, 191, 250, 350);
            this._layoutControl.Root = this._layoutRoot;
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, StringTable.DecodeString(108));
            this._cancelButton.MaximumSize = new System.Drawing.Size(80, 0);
            this._cancelButton.Name = StringTable.DecodeString(108);
            this._cancelButton.StyleController = this._layoutControl;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, StringTable.DecodeString(104));
            this._okButton.MaximumSize = new System.Drawing.Size(80, 0);
            this._okButton.Name = StringTable.DecodeString(104);
            this._okButton.StyleController = this._layoutControl;
            // 
            // _preview
            // 
            resources.ApplyResources(this._preview, StringTable.DecodeString(7892));
            this._preview.Name = StringTable.DecodeString(7892);
            this._preview.Properties.AccessibleDescription = resources.GetString(StringTable.DecodeString(7896));
            this._preview.Properties.AccessibleName = resources.GetString(StringTable.DecodeString(7900));
            this._preview.Properties.AutoHeight = ((bool)(resources.GetObject(StringTable.DecodeString(7904))));
            this._preview.Properties.Caption = resources.GetString(StringTable.DecodeString(7908));
            this._preview.Properties.DisplayValueChecked = resources.GetString(StringTable.DecodeString(7912));
            this._preview.Properties.DisplayValueGrayed = resources.GetString(StringTable.DecodeString(7916));
            this._preview.Properties.DisplayValueUnchecked = resources.GetString(StringTable.DecodeString(7920));
            this._preview.StyleController = this._layoutControl;
            // 
            // _relativeTime
            // 
            resources.ApplyResources(this._relativeTime, StringTable.DecodeString(4280));
            this._relativeTime.Name = StringTable.DecodeString(4280);
            this._relativeTime.Properties.AccessibleDescription = resources.GetString(StringTable.DecodeString(7924));
            this._relativeTime.Properties.AccessibleName = resources.GetString(StringTable.DecodeString(7928));
            this._relativeTime.Properties.AutoHeight = ((bool)(resources.GetObject(StringTable.DecodeString(7932))));
            resources.ApplyResources(serializableAppearanceObject1, StringTable.DecodeString(7936));
            resources.ApplyResources(serializableAppearanceObject2, StringTable.DecodeString(7940));
            resources.ApplyResources(serializableAppearanceObject3, StringTable.DecodeString(7944));
            resources.ApplyResources(serializableAppearanceObject4, StringTable.DecodeString(7948));
            this._relativeTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(4284)))), resources.GetString(StringTable.DecodeString(4288)), ((int)(resources.GetObject(StringTable.DecodeString(4292)))), ((bool)(resources.GetObject(StringTable.DecodeString(4296)))), ((bool)(resources.GetObject(StringTable.DecodeString(4300)))), ((bool)(resources.GetObject(StringTable.DecodeString(4304)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(4308)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(4312)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString(StringTable.DecodeString(4316)), resources.GetString(StringTable.DecodeString(4320)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(4324)))), ((bool)(resources.GetObject(StringTable.DecodeString(4328))))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(4332)))), resources.GetString(StringTable.DecodeString(4336)), ((int)(resources.GetObject(StringTable.DecodeString(4340)))), ((bool)(resources.GetObject(StringTable.DecodeString(4344)))), ((bool)(resources.GetObject(StringTable.DecodeString(4348)))), ((bool)(resources.GetObject(StringTable.DecodeString(4352)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(4356)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(4360)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString(StringTable.DecodeString(4364)), resources.GetString(StringTable.DecodeString(4368)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(4372)))), ((bool)(resources.GetObject(StringTable.DecodeString(4376))))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(4380)))), resources.GetString(StringTable.DecodeString(4384)), ((int)(resources.GetObject(StringTable.DecodeString(4388)))), ((bool)(resources.GetObject(StringTable.DecodeString(4392)))), ((bool)(resources.GetObject(StringTable.DecodeString(4396)))), ((bool)(resources.GetObject(StringTable.DecodeString(4400)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(4404)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(4408)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, resources.GetString(StringTable.DecodeString(4412)), resources.GetString(StringTable.DecodeString(4416)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(4420)))), ((bool)(resources.GetObject(StringTable.DecodeString(4424))))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(4428)))), resources.GetString(StringTable.DecodeString(4432)), ((int)(resources.GetObject(StringTable.DecodeString(4436)))), ((bool)(resources.GetObject(StringTable.DecodeString(4440)))), ((bool)(resources.GetObject(StringTable.DecodeString(4444)))), ((bool)(resources.GetObject(StringTable.DecodeString(4448)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(4452)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(4456)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, resources.GetString(StringTable.DecodeString(4460)), resources.GetString(StringTable.DecodeString(4464)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(4468)))), ((bool)(resources.GetObject(StringTable.DecodeString(4472)))))});
            this._relativeTime.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject(StringTable.DecodeString(7952))));
            this._relativeTime.Properties.Mask.BeepOnError = ((bool)(resources.GetObject(StringTable.DecodeString(7956))));
            this._relativeTime.Properties.Mask.EditMask = resources.GetString(StringTable.DecodeString(4716));
            this._relativeTime.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject(StringTable.DecodeString(7960))));
            this._relativeTime.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject(StringTable.DecodeString(7964))));
            this._relativeTime.Properties.Mask.PlaceHolder = ((char)(resources.GetObject(StringTable.DecodeString(7968))));
            this._relativeTime.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject(StringTable.DecodeString(7972))));
            this._relativeTime.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject(StringTable.DecodeString(7976))));
            this._relativeTime.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject(StringTable.DecodeString(7980))));
            this._relativeTime.Properties.NullValuePrompt = resources.GetString(StringTable.DecodeString(7984));
            this._relativeTime.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject(StringTable.DecodeString(7988))));
            this._relativeTime.StyleController = this._layoutControl;
            // 
            // _imageListBox
            // 
            resources.ApplyResources(this._imageListBox, StringTable.DecodeString(7992));
            this._imageListBox.ImageList = this._imageCollection;
            this._imageListBox.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageListBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageListBoxItem(resources.GetString(StringTable.DecodeString(7996)), ((int)(resources.GetObject(StringTable.DecodeString(8000))))),
            new DevExpress.XtraEditors.Controls.ImageListBoxItem(resources.GetString(StringTable.DecodeString(8004)), ((int)(resources.GetObject(StringTable.DecodeString(8008))))),
            new DevExpress.XtraEditors.Controls.ImageListBoxItem(resources.GetString(StringTable.DecodeString(8012)), ((int)(resources.GetObject(StringTable.DecodeString(8016)))))});
            this._imageListBox.Name = StringTable.DecodeString(7992);
            this._imageListBox.StyleController = this._layoutControl;
            // 
            // _imageCollection
            // 
            this._imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject(StringTable.DecodeString(8020))));
            this._imageCollection.Images.SetKeyName(0, StringTable.DecodeString(8024));
            this._imageCollection.Images.SetKeyName(1, StringTable.DecodeString(8028));
            this._imageCollection.Images.SetKeyName(2, StringTable.DecodeString(8032));
            // 
            // _layoutRoot
            // 
            resources.ApplyResources(this._layoutRoot, StringTable.DecodeString(96));
            this._layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this._layoutRoot.GroupBordersVisible = false;
            this._layoutRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this._listItem,
            this._timeItem,
            this._previewItem,
            this._okItem,
            this._cancelItem,
            this._emptySpace});
            this._layoutRoot.Location = new System.Drawing.Point(0, 0);
            this._layoutRoot.Name = StringTable.DecodeString(348);
            this._layoutRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this._layoutRoot.Size = new System.Drawing.Size(240, 201);
            this._layoutRoot.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this._layoutRoot.TextVisible = false;
            // 
            // _listItem
            // 
            this._listItem.Control = this._imageListBox;
            resources.ApplyResources(this._listItem, StringTable.DecodeString(8036));
            this._listItem.Location = new System.Drawing.Point(0, 0);
            this._listItem.Name = StringTable.DecodeString(8036);
            this._listItem.Size = new System.Drawing.Size(230, 92);
            this._listItem.TextLocation = DevExpress.Utils.Locations.Top;
            this._listItem.TextSize = new System.Drawing.Size(199, 13);
            // 
            // _timeItem
            // 
            this._timeItem.Control = this._relativeTime;
            resources.ApplyResources(this._timeItem, StringTable.DecodeString(4804));
            this._timeItem.Location = new System.Drawing.Point(0, 115);
            this._timeItem.Name = StringTable.DecodeString(4804);
            this._timeItem.Size = new System.Drawing.Size(230, 50);
            this._timeItem.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 10);
            this._timeItem.TextLocation = DevExpress.Utils.Locations.Top;
            this._timeItem.TextSize = new System.Drawing.Size(199, 13);
            // 
            // _previewItem
            // 
            this._previewItem.Control = this._preview;
            resources.ApplyResources(this._previewItem, StringTable.DecodeString(8040));
            this._previewItem.Location = new System.Drawing.Point(0, 92);
            this._previewItem.Name = StringTable.DecodeString(8040);
            this._previewItem.Size = new System.Drawing.Size(230, 23);
            this._previewItem.TextSize = new System.Drawing.Size(0, 0);
            this._previewItem.TextToControlDistance = 0;
            this._previewItem.TextVisible = false;
            // 
            // _okItem
            // 
            this._okItem.Control = this._okButton;
            resources.ApplyResources(this._okItem, StringTable.DecodeString(352));
            this._okItem.Location = new System.Drawing.Point(62, 165);
            this._okItem.Name = StringTable.DecodeString(352);
            this._okItem.Size = new System.Drawing.Size(84, 26);
            this._okItem.TextSize = new System.Drawing.Size(0, 0);
            this._okItem.TextToControlDistance = 0;
            this._okItem.TextVisible = false;
            // 
            // _cancelItem
            // 
            this._cancelItem.Control = this._cancelButton;
            resources.ApplyResources(this._cancelItem, StringTable.DecodeString(356));
            this._cancelItem.Location = new System.Drawing.Point(146, 165);
            this._cancelItem.Name = StringTable.DecodeString(356);
            this._cancelItem.Size = new System.Drawing.Size(84, 26);
            this._cancelItem.TextSize = new System.Drawing.Size(0, 0);
            this._cancelItem.TextToControlDistance = 0;
            this._cancelItem.TextVisible = false;
            // 
            // _emptySpace
            // 
            resources.ApplyResources(this._emptySpace, StringTable.DecodeString(360));
            this._emptySpace.Location = new System.Drawing.Point(0, 165);
            this._emptySpace.Name = StringTable.DecodeString(360);
            this._emptySpace.Size = new System.Drawing.Size(62, 26);
            this._emptySpace.TextSize = new System.Drawing.Size(0, 0);
            // 
            // SoundProfilSelectorControl
            // 
            resources.ApplyResources(this, StringTable.DecodeString(48));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._layoutControl);
            this.Name = StringTable.DecodeString(8044);
            ((System.ComponentModel.ISupportInitialize)(this._layoutControl)).EndInit();
            this._layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._preview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._relativeTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._imageListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._listItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._timeItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._previewItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._okItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cancelItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._emptySpace)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
