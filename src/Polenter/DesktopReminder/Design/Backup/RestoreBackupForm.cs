/*
 * Lists the backups found in a target folder and restores the one the user picks into that folder.
 * On load it fills the list with one row per backup, wires the list and button events, then sets
 * the restore button's enabled state. A double-click and the restore button both go through
 * RestoreBackup. RestoreBackup first asks the main ribbon to confirm saving notes, then passes the
 * selected file, the folder and the shared SyncManager to a new BackupFinder. On success the
 * dialog result is OK; on failure the exception is shown.
 */
#region using

using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using ae;
using BackupFiles;
using Dialogs;
using Polenter.Services;
using Synchronization2;
using Ui;

#endregion

namespace Polenter.DesktopReminder.Design.Backup
{
  public partial class RestoreBackupForm : XtraForm
  {
    #region fields

    /// <summary>
    /// Used both as the folder searched in FillList and as the destination passed to SaveBackup.
    /// </summary>
    private readonly string _targetFolder;

    #endregion

    public RestoreBackupForm(string targetFolder)
    {
      _targetFolder = targetFolder;
      InitializeComponent();
    }

    #region override

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      FillList();
      RegisterEvents();
      // Called once directly because the handler registered above only fires on later changes, so
      // the button starts disabled when nothing is selected.
      OnSelectedItemChange();
    }

    private void RegisterEvents()
    {
      myChooseBackupLixtbox.DoubleClick += myChooseBackupLixtbox_DoubleClick;
      myChooseBackupLixtbox.SelectedValueChanged += myChooseBackupLixtbox_SelectedValueChanged;
      myRestoreButton.Click += myRestoreButton_Click;
    }

    private void myChooseBackupLixtbox_DoubleClick(object sender, EventArgs e)
    {
      RestoreBackup();
    }

    private void myChooseBackupLixtbox_SelectedValueChanged(object sender, EventArgs e)
    {
      OnSelectedItemChange();
    }

    private void OnSelectedItemChange()
    {
      myRestoreButton.Enabled = (myChooseBackupLixtbox.SelectedItem != null);
    }

    private void myRestoreButton_Click(object sender, EventArgs e)
    {
      RestoreBackup();
    }

    private void RestoreBackup()
    {
      // If ConfirmSaveNotes returns false, nothing is restored; this check runs before the
      // selection is read.
      if (!SharedState.GetMainRibbon().ConfirmSaveNotes()) return;
      var selectedBackup = (BackupFileInfoRow) myChooseBackupLixtbox.SelectedItem;
      // Guards the double-click path, which does not depend on the button's enabled state.
      if (selectedBackup == null) return;
      var finder = GetBackupFinder();
      try
      {
        using (new DisposableScope())
        {
          var syncManager = GetSyncManager();
          finder.SaveBackup(selectedBackup.Info.Filename, _targetFolder, syncManager);
        }
        // Reached only if SaveBackup did not throw; for a form shown with ShowDialog, setting this
        // closes it with OK.
        DialogResult = DialogResult.OK;
      }
      catch (Exception ex)
      {
        MessageDialogs.ShowException(ex);
      }
    }

    #region dependency

    private SyncManager GetSyncManager()
    {
      var syncManager = AppServices.Instance.GetService<SyncManager>();
      return syncManager;
    }
    
    private BackupFinder GetBackupFinder()
    {
      var finder = new BackupFinder();
      return finder;
    }

    #endregion dependency

    #endregion override

    #region override dispose

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #endregion override dispose

    #region windows form designer

    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(RestoreBackupForm));
      myLayoutControl = new DevExpress.XtraLayout.LayoutControl();
      myChooseBackupLixtbox = new DevExpress.XtraEditors.ListBoxControl();
      myLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
      myChooseBackupLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
      myRestoreButton = new DevExpress.XtraEditors.SimpleButton();
      myAbortButton = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(myLayoutControl)).BeginInit();
      myLayoutControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(myChooseBackupLixtbox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(myLayoutControlGroup)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(myChooseBackupLayoutControlItem)).BeginInit();
      SuspendLayout();
      //
      //myLayoutControl
      //
      resources.ApplyResources(myLayoutControl, "myLayoutControl");
      myLayoutControl.Controls.Add(myChooseBackupLixtbox);
      myLayoutControl.Name = "myLayoutControl";
      myLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1155, 247, 250, 350);
      myLayoutControl.Root = myLayoutControlGroup;
      //
      //myChooseBackupLixtbox
      //
      resources.ApplyResources(myChooseBackupLixtbox, "myChooseBackupLixtbox");
      myChooseBackupLixtbox.Name = "myChooseBackupLixtbox";
      myChooseBackupLixtbox.StyleController = myLayoutControl;
      //
      //myLayoutControlGroup
      //
      resources.ApplyResources(myLayoutControlGroup, "myLayoutControlGroup");
      myLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      myLayoutControlGroup.GroupBordersVisible = false;
      myLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            myChooseBackupLayoutControlItem});
      myLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
      myLayoutControlGroup.Name = "myLayoutControlGroup";
      myLayoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      myLayoutControlGroup.Size = new System.Drawing.Size(302, 280);
      myLayoutControlGroup.TextVisible = false;
      //
      //myChooseBackupLayoutControlItem
      //
      myChooseBackupLayoutControlItem.Control = myChooseBackupLixtbox;
      resources.ApplyResources(myChooseBackupLayoutControlItem, "myChooseBackupLayoutControlItem");
      myChooseBackupLayoutControlItem.Location = new System.Drawing.Point(0, 0);
      myChooseBackupLayoutControlItem.Name = "myChooseBackupLayoutControlItem";
      myChooseBackupLayoutControlItem.Size = new System.Drawing.Size(302, 280);
      myChooseBackupLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Left;
      myChooseBackupLayoutControlItem.TextSize = new System.Drawing.Size(82, 13);
      //
      //myRestoreButton
      //
      resources.ApplyResources(myRestoreButton, "myRestoreButton");
      myRestoreButton.Name = "myRestoreButton";
      //
      //myAbortButton
      //
      resources.ApplyResources(myAbortButton, "myAbortButton");
      myAbortButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      myAbortButton.Name = "myAbortButton";
      //
      //RestoreBackupForm
      //
      AcceptButton = myRestoreButton;
      resources.ApplyResources(this, "$this");
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      CancelButton = myAbortButton;
      Controls.Add(myAbortButton);
      Controls.Add(myRestoreButton);
      Controls.Add(myLayoutControl);
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "RestoreBackupForm";
      ShowIcon = false;
      ShowInTaskbar = false;
      ((System.ComponentModel.ISupportInitialize)(myLayoutControl)).EndInit();
      myLayoutControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(myChooseBackupLixtbox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(myLayoutControlGroup)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(myChooseBackupLayoutControlItem)).EndInit();
      ResumeLayout(false);
    }

    private void FillList()
    {
      using (new DisposableScope())
      {
        var finder = GetBackupFinder();
        BackupFileInfo[] infos = finder.FindBackups(_targetFolder);
        // Each info is wrapped so the list box shows the row's ToString text.
        var infoRows = infos.Select(c => new BackupFileInfoRow(c)).ToArray();
        myChooseBackupLixtbox.DataSource = infoRows;
      }
    }

    #endregion windows form designer

    #region designer generated

    #region fields

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraLayout.LayoutControl myLayoutControl;
    private DevExpress.XtraLayout.LayoutControlGroup myLayoutControlGroup;
    private DevExpress.XtraEditors.SimpleButton myRestoreButton;
    private DevExpress.XtraEditors.SimpleButton myAbortButton;
    private DevExpress.XtraEditors.ListBoxControl myChooseBackupLixtbox;
    private DevExpress.XtraLayout.LayoutControlItem myChooseBackupLayoutControlItem;

    #endregion fields

    #endregion designer generated

    #region inner

    public partial class BackupFileInfoRow
    {
      #region property
      [System.ComponentModel.Browsable(false)]
      public BackupFileInfo Info { get; private set; }

      public DateTime CreationDate { get { return Info.CreationDate; } }

      public BackupFileInfoRow(BackupFileInfo info)
      {
        Info = info;
      }

      #endregion property

      #region override

      public override string ToString()
      {
        // Shows only the date, so two backups made on the same day look identical in the list.
        return Info.CreationDate.ToLongDateString();
      }

      #endregion override
    }

    #endregion inner
  }
}
