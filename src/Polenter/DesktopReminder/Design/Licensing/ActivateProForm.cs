/*
 * Shows a dialog that explains the current license status (free, trial or tested) and offers a buy
 * link, an enter-key button and a deactivate button. The constructor stores the caller's extra
 * message and flag and builds the fixed layout. At run time, OnLoad injects services, writes the
 * status texts, inserts the product name, colors the link, sets which items are visible and
 * enabled, and then attaches the click handlers. The order matters: injection must come before
 * InitLinkLabel, and status texts must be written before LocalizeTexts formats them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ae;
using App.Utilities;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using dl;
using Licensing2;
using Licensing4;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using StatusColors;

namespace Polenter.DesktopReminder.Design.Licensing
{
    public class ActivateProForm : XtraForm
    {
        /// <summary>
        /// Additional info for user e.g. if exception should arrized during checking pro status.
        /// </summary>
        private readonly string _additionalInfo;
        /// <summary>
        /// Disabled pro in login form.
        /// </summary>
        private readonly bool _isProDisabled;

        /// <summary>
        /// Both values are only stored here and are first read in OnLoad, after the designer layout
        /// exists.
        /// </summary>
        public ActivateProForm(string additionalInfo, bool isProDisabled)
        {
            _additionalInfo = additionalInfo;
            _isProDisabled = isProDisabled;
            InitializeComponent();
        }
        #region IoC

        /// <summary>
        /// Set by AppServices.InjectServices in OnLoad and null before that, so InitLinkLabel must
        /// run after injection.
        /// </summary>
        [Service]
        private StatusColorProvider _uiHelperService;

        #endregion

        #region Controls

        private IContainer _components;
        private LayoutControl layoutControl;
        private LayoutControlGroup layoutControlRoot;
        private SimpleButton btEnterLicKey;
        private SimpleButton btDeactivatePro;
        private LayoutControlItem lcDeactivatePro;
        private SimpleLabelItem lbDeactivateProInfo;
        private LayoutControlItem lcEnterLicKey;
        private SimpleLabelItem lbFreeLicUsageDescription1;
        private LinkLabel lnkBuyPro;
        private LayoutControlItem lcBuyPro;
        private EmptySpaceItem emptySpaceBuyPro;
        private PictureBox picInfo;
        private SimpleLabelItem lbProInfo;
        private SimpleLabelItem lbFeature1;
        private SimpleLabelItem lbFeature3;
        private SimpleLabelItem lbFeature5;
        private SimpleLabelItem lbInfo;
        private LayoutControlItem lcPicInfo;
        private EmptySpaceItem emptySpaceTop;
        private EmptySpaceItem emptySpaceBottom;
        private SimpleLabelItem lbFeature2;
        private SimpleLabelItem lbFeature4;
        private SimpleLabelItem laExpiredInfo;

        #endregion

        /// <summary>
        /// Acts only when the status is Tested; it fills all three labels, and the usage line
        /// includes the days reported by GetExpirationDays. For any other status the labels keep
        /// their earlier text.
        /// </summary>
        private void InitProInfoText()
        {
            if (LicenseBase.Instance().GetStatus() == LicenseStatus.Tested)
            {
                lbInfo.Text = string.Format(
                    Resources.License_YouAreUsingXY, Application.ProductName,
                    LicenseFormatter.GetLicenseTypeName(LicenseBase.Instance().GetStatus()));
                lbProInfo.Text = string.Format(Resources.License_ComparingToFreeVersionXProOffersAdditionalFunctionality, Application.ProductName);
                lbFreeLicUsageDescription1.Text = string.Format(
                    Resources.License_YouHaveTestedXProOverYDaysLongIfYouLikeItPleaseBuyIt,
                    Application.ProductName, LicenseBase.Instance().GetExpirationDays());
            }
        }

        /// <summary>
        /// Acts only when the status is Trial; lbProInfo shows the number returned by Count(), and
        /// the usage line joins the status sentence and the after-trial message through a
        /// two-argument format string.
        /// </summary>
        private void InitTrialVersionText()
        {
            if (LicenseBase.Instance().GetStatus() == LicenseStatus.Trial)
            {
                lbInfo.Text = string.Format(
                    Resources.License_YouAreUsingXY, Application.ProductName,
                    LicenseFormatter.GetLicenseTypeName(LicenseBase.Instance().GetStatus()));
                lbProInfo.Text = string.Format(Resources.License_InXDaysTrialModeIsOverAndFollowingFunctionalityIsDisabled,
                    LicenseBase.Instance().Count());
                // Reads the status sentence just written to lbInfo, so the usage line keeps it
                // even if InitProTexts later replaces lbInfo with the additional info.
                var usageInfo = lbInfo.Text;
                var afterTrialMsg =
                    string.Format(Resources.License_AfterTheTrialPeriodIsOver, Application.ProductName);
                lbFreeLicUsageDescription1.Text = string.Format(Resources3.StringTable.DecodeString(2572),
                    usageInfo, afterTrialMsg);
            }
        }

        /// <summary>
        /// Acts only when the status is Free; it sets the status line and the comparison line, and
        /// leaves the usage description with its designer text.
        /// </summary>
        private void InitFreeVersionText()
        {
            if (LicenseBase.Instance().GetStatus() == LicenseStatus.Free)
            {
                lbInfo.Text = string.Format(
                    Resources.License_YouAreUsingXY, Application.ProductName,
                    LicenseFormatter.GetLicenseTypeName(LicenseBase.Instance().GetStatus()));
                lbProInfo.Text = string.Format(Resources.License_ComparingToFreeVersionXProOffersAdditionalFunctionality, Application.ProductName);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // All setup is skipped while the form is hosted by the designer.
            if (!DesignMode)
            {
                AppServices.Instance.InjectServices(this);

                // Status texts are written before LocalizeTexts, because that method formats
                // whatever text the labels hold at that point.
                InitProTexts();

                LocalizeTexts();
                InitLinkLabel();
                EnableButtons();

                HandleEvents();
            }
        }

        /// <summary>
        /// The three calls each test a different status value, so at most one of them changes the
        /// labels.
        /// </summary>
        private void InitProTexts()
        {
            InitFreeVersionText();
            InitTrialVersionText();
            InitProInfoText();

            #region Info

            // A non-empty message replaces the status sentence and shows the exclamation icon; a
            // null or empty message keeps the status text and shows the favorite glyph.
            if (!string.IsNullOrEmpty(_additionalInfo))
            {
                // additional info available
                picInfo.Image = SystemIcons.Exclamation.ToBitmap();
                lbInfo.Text = _additionalInfo;
            }
            else
            {
                picInfo.Image = Resources2.Glyphs.favorite_32_32_32;
            }
            #endregion
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            btEnterLicKey.Focus();
        }

        private void InitLinkLabel()
        {
            // Takes the link color from the injected provider.
            lnkBuyPro.LinkColor = _uiHelperService.GetAccentColor();
        }

        private void HandleEvents()
        {
            lnkBuyPro.Click += OpenBuyProWeblink;
            btEnterLicKey.Click += ShowEnterLicKeyChoice;
            btDeactivatePro.Click += DeactivatePro;

        }

        /// <summary>
        /// Builds the URL by inserting the UI language code into a format string from the string
        /// table, then opens it.
        /// </summary>
        private void OpenBuyProWeblink(object sender, EventArgs e)
        {
            var languageCode = AppUtilities.GetLanguageCode();
            var url = string.Format(Resources3.StringTable.DecodeString(2576), languageCode);
            AppUtilities.OpenPath(url);
        }

        /// <summary>
        /// Calls ShowActivationSuccess on the license singleton, then closes the dialog.
        /// </summary>
        private void ShowEnterLicKeyChoice(object sender, EventArgs e)
        {
            LicenseBase.Instance().ShowActivationSuccess();
            Close();
        }

        /// <summary>
        /// Synchronizes the primary store and closes only when BrowseForKeyFile returns true; on
        /// false the dialog stays open.
        /// </summary>
        private void DeactivatePro(object sender, EventArgs e)
        {
            if (LicenseBase.Instance().BrowseForKeyFile())
            {
                SharedState.GetPrimaryStore().Synchronize(true);
                Close();
            }
        }

        /// <summary>
        /// A disabled pro state hides the enter-key content and the usage description and shows the
        /// expired label; otherwise the expired label is hidden. Independently, the enter-key
        /// button is disabled for every status except Free, for example Trial or Tested.
        /// </summary>
        private void EnableButtons()
        {
            lcEnterLicKey.ContentVisible = !_isProDisabled;
            lbFreeLicUsageDescription1.ContentVisible = !_isProDisabled;

            if (_isProDisabled)
            {
                laExpiredInfo.Visibility = LayoutVisibility.Always;
            }
            else
            {
                laExpiredInfo.Visibility = LayoutVisibility.Never;
            }

            if (LicenseBase.Instance().GetStatus() != LicenseStatus.Free)
            {
                btEnterLicKey.Enabled = false;
            }
        }

        /// <summary>
        /// Inserts the product name as argument {0} into both labels and the window caption.
        /// </summary>
        private void LocalizeTexts()
        {
            lbProInfo.Text = string.Format(lbProInfo.Text, Application.ProductName);
            lbFreeLicUsageDescription1.Text = string.Format(lbFreeLicUsageDescription1.Text, Application.ProductName);
            this.Text = string.Format(this.Text, Application.ProductName);
        }

        /// <summary>
        /// KeyPreview, set in InitializeComponent, lets the form see Escape before child controls
        /// do. Setting DialogResult then closes a modally shown dialog with Cancel.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == (int)Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_components != null)
                {
                    _components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places every item at absolute coordinates inside a 561 by 409 root group and loads its
        /// texts through the resource manager. The BeginInit and SuspendLayout calls are paired
        /// with EndInit and ResumeLayout at the end, so the layout is applied once. The form has a
        /// fixed border and no minimize or maximize buttons, and it does not appear in the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ActivateProForm));
            layoutControl = new LayoutControl();
            picInfo = new PictureBox();
            lnkBuyPro = new LinkLabel();
            btEnterLicKey = new SimpleButton();
            btDeactivatePro = new SimpleButton();
            layoutControlRoot = new LayoutControlGroup();
            lcDeactivatePro = new LayoutControlItem();
            lbDeactivateProInfo = new SimpleLabelItem();
            lcEnterLicKey = new LayoutControlItem();
            lbFreeLicUsageDescription1 = new SimpleLabelItem();
            lcBuyPro = new LayoutControlItem();
            emptySpaceBuyPro = new EmptySpaceItem();
            lbProInfo = new SimpleLabelItem();
            lbFeature1 = new SimpleLabelItem();
            lbFeature3 = new SimpleLabelItem();
            lbFeature5 = new SimpleLabelItem();
            lbInfo = new SimpleLabelItem();
            lcPicInfo = new LayoutControlItem();
            emptySpaceTop = new EmptySpaceItem();
            emptySpaceBottom = new EmptySpaceItem();
            lbFeature2 = new SimpleLabelItem();
            lbFeature4 = new SimpleLabelItem();
            laExpiredInfo = new SimpleLabelItem();
            ((ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((ISupportInitialize)picInfo).BeginInit();
            ((ISupportInitialize)layoutControlRoot).BeginInit();
            ((ISupportInitialize)lcDeactivatePro).BeginInit();
            ((ISupportInitialize)lbDeactivateProInfo).BeginInit();
            ((ISupportInitialize)lcEnterLicKey).BeginInit();
            ((ISupportInitialize)lbFreeLicUsageDescription1).BeginInit();
            ((ISupportInitialize)lcBuyPro).BeginInit();
            ((ISupportInitialize)emptySpaceBuyPro).BeginInit();
            ((ISupportInitialize)lbProInfo).BeginInit();
            ((ISupportInitialize)lbFeature1).BeginInit();
            ((ISupportInitialize)lbFeature3).BeginInit();
            ((ISupportInitialize)lbFeature5).BeginInit();
            ((ISupportInitialize)lbInfo).BeginInit();
            ((ISupportInitialize)lcPicInfo).BeginInit();
            ((ISupportInitialize)emptySpaceTop).BeginInit();
            ((ISupportInitialize)emptySpaceBottom).BeginInit();
            ((ISupportInitialize)lbFeature2).BeginInit();
            ((ISupportInitialize)lbFeature4).BeginInit();
            ((ISupportInitialize)laExpiredInfo).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            layoutControl.AllowCustomizationMenu = false;
            layoutControl.Controls.Add(picInfo);
            layoutControl.Controls.Add(lnkBuyPro);
            layoutControl.Controls.Add(btEnterLicKey);
            layoutControl.Controls.Add(btDeactivatePro);
            resources.ApplyResources(layoutControl, Resources3.StringTable.DecodeString(88));
            layoutControl.Name = Resources3.StringTable.DecodeString(88);
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1013, 100, 377, 487);
            layoutControl.Root = layoutControlRoot;
            // 
            // picInfo
            // 
            resources.ApplyResources(picInfo, Resources3.StringTable.DecodeString(12));
            picInfo.Name = Resources3.StringTable.DecodeString(12);
            picInfo.TabStop = false;
            // 
            // lnkBuyPro
            // 
            resources.ApplyResources(lnkBuyPro, Resources3.StringTable.DecodeString(2580));
            lnkBuyPro.Name = Resources3.StringTable.DecodeString(2580);
            lnkBuyPro.TabStop = true;
            // 
            // btEnterLicKey
            // 
            resources.ApplyResources(btEnterLicKey, Resources3.StringTable.DecodeString(2584));
            btEnterLicKey.Name = Resources3.StringTable.DecodeString(2584);
            btEnterLicKey.StyleController = layoutControl;
            // 
            // btDeactivatePro
            // 
            resources.ApplyResources(btDeactivatePro, Resources3.StringTable.DecodeString(2588));
            btDeactivatePro.Name = Resources3.StringTable.DecodeString(2588);
            btDeactivatePro.StyleController = layoutControl;
            // 
            // layoutControlRoot
            // 
            resources.ApplyResources(layoutControlRoot, Resources3.StringTable.DecodeString(2592));
            layoutControlRoot.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlRoot.GroupBordersVisible = false;
            layoutControlRoot.Items.AddRange(new BaseLayoutItem[]
            {
                lcDeactivatePro,
                lbDeactivateProInfo,
                lcEnterLicKey,
                lbFreeLicUsageDescription1,
                lcBuyPro,
                emptySpaceBuyPro,
                lbProInfo,
                lbFeature1,
                lbFeature3,
                lbFeature5,
                lbInfo,
                lcPicInfo,
                emptySpaceTop,
                emptySpaceBottom,
                lbFeature2,
                lbFeature4,
                laExpiredInfo
            });
            layoutControlRoot.Location = new Point(0, 0);
            layoutControlRoot.Name = Resources3.StringTable.DecodeString(348);
            layoutControlRoot.Size = new Size(561, 409);
            layoutControlRoot.TextVisible = false;
            // 
            // lcDeactivatePro
            // 
            lcDeactivatePro.Control = btDeactivatePro;
            resources.ApplyResources(lcDeactivatePro, Resources3.StringTable.DecodeString(2596));
            lcDeactivatePro.FillControlToClientArea = false;
            lcDeactivatePro.Location = new Point(0, 198);
            lcDeactivatePro.MaxSize = new Size(150, 65);
            lcDeactivatePro.MinSize = new Size(150, 65);
            lcDeactivatePro.Name = Resources3.StringTable.DecodeString(2596);
            lcDeactivatePro.Size = new Size(150, 65);
            lcDeactivatePro.SizeConstraintsType = SizeConstraintsType.Custom;
            lcDeactivatePro.TextSize = new Size(0, 0);
            lcDeactivatePro.TextToControlDistance = 0;
            lcDeactivatePro.TextVisible = false;
            // 
            // lbDeactivateProInfo
            // 
            lbDeactivateProInfo.AllowHotTrack = false;
            lbDeactivateProInfo.AppearanceItemCaption.Options.UseTextOptions = true;
            lbDeactivateProInfo.AppearanceItemCaption.TextOptions.VAlignment = VertAlignment.Top;
            lbDeactivateProInfo.AppearanceItemCaption.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(lbDeactivateProInfo, Resources3.StringTable.DecodeString(2600));
            lbDeactivateProInfo.Location = new Point(150, 198);
            lbDeactivateProInfo.MaxSize = new Size(377, 80);
            lbDeactivateProInfo.MinSize = new Size(377, 50);
            lbDeactivateProInfo.Name = Resources3.StringTable.DecodeString(2600);
            lbDeactivateProInfo.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 2, 2);
            lbDeactivateProInfo.Size = new Size(391, 65);
            lbDeactivateProInfo.SizeConstraintsType = SizeConstraintsType.Custom;
            lbDeactivateProInfo.TextAlignMode = TextAlignModeItem.AutoSize;
            lbDeactivateProInfo.TextSize = new Size(825, 13);
            // 
            // lcEnterLicKey
            // 
            lcEnterLicKey.Control = btEnterLicKey;
            resources.ApplyResources(lcEnterLicKey, Resources3.StringTable.DecodeString(2604));
            lcEnterLicKey.FillControlToClientArea = false;
            lcEnterLicKey.Location = new Point(0, 309);
            lcEnterLicKey.MaxSize = new Size(150, 0);
            lcEnterLicKey.MinSize = new Size(35, 26);
            lcEnterLicKey.Name = Resources3.StringTable.DecodeString(2604);
            lcEnterLicKey.Size = new Size(150, 80);
            lcEnterLicKey.SizeConstraintsType = SizeConstraintsType.Custom;
            lcEnterLicKey.TextSize = new Size(0, 0);
            lcEnterLicKey.TextToControlDistance = 0;
            lcEnterLicKey.TextVisible = false;
            // 
            // lbFreeLicUsageDescription1
            // 
            lbFreeLicUsageDescription1.AllowHotTrack = false;
            lbFreeLicUsageDescription1.AppearanceItemCaption.Options.UseTextOptions = true;
            lbFreeLicUsageDescription1.AppearanceItemCaption.TextOptions.VAlignment = VertAlignment.Top;
            lbFreeLicUsageDescription1.AppearanceItemCaption.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(lbFreeLicUsageDescription1, Resources3.StringTable.DecodeString(2608));
            lbFreeLicUsageDescription1.Location = new Point(150, 309);
            lbFreeLicUsageDescription1.MaxSize = new Size(377, 80);
            lbFreeLicUsageDescription1.MinSize = new Size(377, 80);
            lbFreeLicUsageDescription1.Name = Resources3.StringTable.DecodeString(2608);
            lbFreeLicUsageDescription1.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 2, 2);
            lbFreeLicUsageDescription1.Size = new Size(391, 80);
            lbFreeLicUsageDescription1.SizeConstraintsType = SizeConstraintsType.Custom;
            lbFreeLicUsageDescription1.TextAlignMode = TextAlignModeItem.AutoSize;
            lbFreeLicUsageDescription1.TextSize = new Size(1095, 13);
            // 
            // lcBuyPro
            // 
            lcBuyPro.Control = lnkBuyPro;
            resources.ApplyResources(lcBuyPro, Resources3.StringTable.DecodeString(2612));
            lcBuyPro.Location = new Point(150, 263);
            lcBuyPro.MinSize = new Size(24, 24);
            lcBuyPro.Name = Resources3.StringTable.DecodeString(2612);
            lcBuyPro.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 2, 2);
            lcBuyPro.Size = new Size(391, 46);
            lcBuyPro.SizeConstraintsType = SizeConstraintsType.Custom;
            lcBuyPro.TextSize = new Size(0, 0);
            lcBuyPro.TextToControlDistance = 0;
            lcBuyPro.TextVisible = false;
            // 
            // emptySpaceBuyPro
            // 
            emptySpaceBuyPro.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceBuyPro, Resources3.StringTable.DecodeString(464));
            emptySpaceBuyPro.Location = new Point(0, 263);
            emptySpaceBuyPro.MaxSize = new Size(150, 46);
            emptySpaceBuyPro.MinSize = new Size(150, 46);
            emptySpaceBuyPro.Name = Resources3.StringTable.DecodeString(464);
            emptySpaceBuyPro.Size = new Size(150, 46);
            emptySpaceBuyPro.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceBuyPro.TextSize = new Size(0, 0);
            // 
            // lbProInfo
            // 
            lbProInfo.AllowHotTrack = false;
            resources.ApplyResources(lbProInfo, Resources3.StringTable.DecodeString(2616));
            lbProInfo.Location = new Point(0, 65);
            lbProInfo.Name = Resources3.StringTable.DecodeString(2616);
            lbProInfo.Size = new Size(541, 17);
            lbProInfo.TextAlignMode = TextAlignModeItem.AutoSize;
            lbProInfo.TextSize = new Size(245, 13);
            // 
            // lbFeature1
            // 
            lbFeature1.AllowHotTrack = false;
            lbFeature1.AppearanceItemCaption.Font = (Font)resources.GetObject(Resources3.StringTable.DecodeString(2620));
            lbFeature1.AppearanceItemCaption.Options.UseFont = true;
            resources.ApplyResources(lbFeature1, Resources3.StringTable.DecodeString(2624));
            lbFeature1.Location = new Point(0, 82);
            lbFeature1.Name = Resources3.StringTable.DecodeString(2624);
            lbFeature1.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            lbFeature1.Size = new Size(541, 17);
            lbFeature1.TextSize = new Size(173, 13);
            // 
            // lbFeature3
            // 
            lbFeature3.AllowHotTrack = false;
            lbFeature3.AppearanceItemCaption.Font = (Font)resources.GetObject(Resources3.StringTable.DecodeString(2628));
            lbFeature3.AppearanceItemCaption.Options.UseFont = true;
            resources.ApplyResources(lbFeature3, Resources3.StringTable.DecodeString(2632));
            lbFeature3.Location = new Point(0, 133);
            lbFeature3.Name = Resources3.StringTable.DecodeString(2632);
            lbFeature3.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            lbFeature3.Size = new Size(541, 17);
            lbFeature3.TextSize = new Size(173, 13);
            // 
            // lbFeature5
            // 
            lbFeature5.AllowHotTrack = false;
            lbFeature5.AppearanceItemCaption.Font = (Font)resources.GetObject(Resources3.StringTable.DecodeString(2636));
            lbFeature5.AppearanceItemCaption.Options.UseFont = true;
            resources.ApplyResources(lbFeature5, Resources3.StringTable.DecodeString(2640));
            lbFeature5.Location = new Point(0, 167);
            lbFeature5.Name = Resources3.StringTable.DecodeString(2640);
            lbFeature5.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            lbFeature5.Size = new Size(541, 17);
            lbFeature5.TextSize = new Size(173, 13);
            // 
            // lbInfo
            // 
            lbInfo.AllowHotTrack = false;
            lbInfo.AppearanceItemCaption.Options.UseTextOptions = true;
            lbInfo.AppearanceItemCaption.TextOptions.VAlignment = VertAlignment.Center;
            lbInfo.AppearanceItemCaption.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(lbInfo, Resources3.StringTable.DecodeString(2644));
            lbInfo.FillControlToClientArea = false;
            lbInfo.Location = new Point(51, 0);
            lbInfo.MinSize = new Size(148, 17);
            lbInfo.Name = Resources3.StringTable.DecodeString(2644);
            lbInfo.Size = new Size(490, 42);
            lbInfo.SizeConstraintsType = SizeConstraintsType.Custom;
            lbInfo.TextSize = new Size(173, 13);
            // 
            // lcPicInfo
            // 
            lcPicInfo.Control = picInfo;
            lcPicInfo.ControlAlignment = ContentAlignment.MiddleLeft;
            resources.ApplyResources(lcPicInfo, Resources3.StringTable.DecodeString(2648));
            lcPicInfo.FillControlToClientArea = false;
            lcPicInfo.Location = new Point(0, 0);
            lcPicInfo.MinSize = new Size(1, 1);
            lcPicInfo.Name = Resources3.StringTable.DecodeString(2648);
            lcPicInfo.Size = new Size(51, 42);
            lcPicInfo.SizeConstraintsType = SizeConstraintsType.Custom;
            lcPicInfo.TextSize = new Size(0, 0);
            lcPicInfo.TextToControlDistance = 0;
            lcPicInfo.TextVisible = false;
            lcPicInfo.TrimClientAreaToControl = false;
            // 
            // emptySpaceTop
            // 
            emptySpaceTop.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceTop, Resources3.StringTable.DecodeString(364));
            emptySpaceTop.Location = new Point(0, 42);
            emptySpaceTop.Name = Resources3.StringTable.DecodeString(364);
            emptySpaceTop.Size = new Size(541, 23);
            emptySpaceTop.TextSize = new Size(0, 0);
            // 
            // emptySpaceBottom
            // 
            emptySpaceBottom.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceBottom, Resources3.StringTable.DecodeString(2652));
            emptySpaceBottom.Location = new Point(0, 184);
            emptySpaceBottom.MaxSize = new Size(0, 14);
            emptySpaceBottom.MinSize = new Size(10, 14);
            emptySpaceBottom.Name = Resources3.StringTable.DecodeString(2652);
            emptySpaceBottom.Size = new Size(541, 14);
            emptySpaceBottom.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceBottom.TextSize = new Size(0, 0);
            // 
            // lbFeature2
            // 
            lbFeature2.AllowHotTrack = false;
            lbFeature2.AppearanceItemCaption.Font = (Font)resources.GetObject(Resources3.StringTable.DecodeString(2656));
            lbFeature2.AppearanceItemCaption.Options.UseFont = true;
            resources.ApplyResources(lbFeature2, Resources3.StringTable.DecodeString(2524));
            lbFeature2.Location = new Point(0, 116);
            lbFeature2.Name = Resources3.StringTable.DecodeString(2524);
            lbFeature2.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            lbFeature2.Size = new Size(541, 17);
            lbFeature2.TextSize = new Size(173, 13);
            // 
            // lbFeature4
            // 
            lbFeature4.AllowHotTrack = false;
            lbFeature4.AppearanceItemCaption.Font = (Font)resources.GetObject(Resources3.StringTable.DecodeString(2660));
            lbFeature4.AppearanceItemCaption.Options.UseFont = true;
            resources.ApplyResources(lbFeature4, Resources3.StringTable.DecodeString(2664));
            lbFeature4.Location = new Point(0, 150);
            lbFeature4.Name = Resources3.StringTable.DecodeString(2664);
            lbFeature4.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            lbFeature4.Size = new Size(541, 17);
            lbFeature4.TextSize = new Size(173, 13);
            // 
            // laExpiredInfo
            // 
            laExpiredInfo.AllowHotTrack = false;
            laExpiredInfo.AppearanceItemCaption.Font = (Font)resources.GetObject(Resources3.StringTable.DecodeString(2668));
            laExpiredInfo.AppearanceItemCaption.Options.UseFont = true;
            resources.ApplyResources(laExpiredInfo, Resources3.StringTable.DecodeString(2672));
            laExpiredInfo.Location = new Point(0, 99);
            laExpiredInfo.Name = Resources3.StringTable.DecodeString(2672);
            laExpiredInfo.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            laExpiredInfo.Size = new Size(541, 17);
            laExpiredInfo.TextSize = new Size(173, 13);
            // 
            // ActivateProForm
            // 
            resources.ApplyResources(this, Resources3.StringTable.DecodeString(48));
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = Resources3.StringTable.DecodeString(2676);
            ShowIcon = false;
            ShowInTaskbar = false;
            ((ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((ISupportInitialize)picInfo).EndInit();
            ((ISupportInitialize)layoutControlRoot).EndInit();
            ((ISupportInitialize)lcDeactivatePro).EndInit();
            ((ISupportInitialize)lbDeactivateProInfo).EndInit();
            ((ISupportInitialize)lcEnterLicKey).EndInit();
            ((ISupportInitialize)lbFreeLicUsageDescription1).EndInit();
            ((ISupportInitialize)lcBuyPro).EndInit();
            ((ISupportInitialize)emptySpaceBuyPro).EndInit();
            ((ISupportInitialize)lbProInfo).EndInit();
            ((ISupportInitialize)lbFeature1).EndInit();
            ((ISupportInitialize)lbFeature3).EndInit();
            ((ISupportInitialize)lbFeature5).EndInit();
            ((ISupportInitialize)lbInfo).EndInit();
            ((ISupportInitialize)lcPicInfo).EndInit();
            ((ISupportInitialize)emptySpaceTop).EndInit();
            ((ISupportInitialize)emptySpaceBottom).EndInit();
            ((ISupportInitialize)lbFeature2).EndInit();
            ((ISupportInitialize)lbFeature4).EndInit();
            ((ISupportInitialize)laExpiredInfo).EndInit();
            ResumeLayout(false);
        }
    }
}
