/*
 * Lets the user edit a MonthlyPrintStyle for printing a scheduler's month view, and rebuilds the
 * print document after every change. The constructor takes a print link, a scheduler and a style
 * object, and OnLoad copies the style's values into the editors. Only after that does OnLoad
 * subscribe the change handlers. Each handler writes one setting back into the shared style object
 * and then calls CreateDocument on the link. The two date handlers also keep start no later than
 * end and replace an empty date with today's date. A reference counter keeps them from reacting to
 * their own changes to the editors.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraScheduler.Printing;
using Polenter.Services;
using ReferenceCounting;

namespace Polenter.DesktopReminder.Design.Printing
{
    /// <summary>
    /// Контрол, который задает настройки печати для месячного представления планировщика.
    /// </summary>
    public class MonthlyPrintOptionsControl : DevExpress.XtraEditors.XtraUserControl, IPrintOptionsView
    {
        /// <summary>
        /// The link whose CreateDocument is called after every accepted change, so the preview
        /// shows the current settings.
        /// </summary>
        private readonly DevExpress.XtraPrinting.PrintableComponentLink _printableComponentLink;
        private readonly DevExpress.XtraScheduler.SchedulerControl _schedulerControl;
        /// <summary>
        /// The style object the handlers change directly, without making a copy. The caller sees
        /// every change as soon as it is made.
        /// </summary>
        private readonly MonthlyPrintStyle _printStyle;
        /// <summary>
        /// Held while a date handler writes to a date editor itself. The handlers return early
        /// while it is held, so their own writes don't set off another round of checks and document
        /// rebuilds.
        /// </summary>
        private readonly ReferenceCounter _dateUpdateGuard;

        /// <summary>
        /// Gives the current time, used only to fill in today's date when a date editor reports
        /// DateTime.MinValue.
        /// </summary>
        [Service]
        private DateProviders.IDateSource _dateTimeService;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup rootGroup;
        private DevExpress.XtraEditors.ImageComboBoxEdit layoutPreview;
        private DevExpress.XtraEditors.DateEdit dtpEnd;
        private DevExpress.XtraEditors.DateEdit dtpStart;
        private DevExpress.XtraLayout.LayoutControlGroup optionsGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutPreviewItem;
        private DevExpress.XtraLayout.LayoutControlGroup dateRangeGroup;
        private DevExpress.XtraLayout.LayoutControlItem startDateItem;
        private DevExpress.XtraLayout.LayoutControlItem endDateItem;
        private DevExpress.XtraEditors.CheckEdit chkCompressWeekends;
        private DevExpress.XtraEditors.CheckEdit chkOneMonthPerPage;
        private DevExpress.XtraEditors.CheckEdit chkPrintWeekends;
        private DevExpress.XtraLayout.LayoutControlItem printWeekendsItem;
        private DevExpress.XtraLayout.LayoutControlItem oneMonthPerPageItem;
        private DevExpress.XtraLayout.LayoutControlItem compressWeekendsItem;
        private Polenter.DesktopReminder.Design.Printing.Controls.PrintStyleControl printStyleControl;
        private DevExpress.XtraLayout.LayoutControlGroup printStyleGroup;
        private DevExpress.XtraLayout.LayoutControlItem printStyleItem;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="MonthlyPrintOptionsControl"/>.
        /// </summary>
        /// <param name="printableComponentLink">
        /// Компонент <see cref="DevExpress.XtraPrinting.PrintableComponentLink"/>, в котором находится данный контрол.
        /// При изменении настроек печати контролом автоматически вызывается метод
        /// <see cref="DevExpress.XtraPrinting.LinkBase.CreateDocument()"/> у данного компонента
        /// <see cref="DevExpress.XtraPrinting.PrintableComponentLink"/>, создавая таким образом новый вид печати.
        /// </param>
        /// <param name="schedulerControl">
        /// <see cref="DevExpress.XtraScheduler.SchedulerControl"/>, который нужно распечатать.
        /// </param>
        /// <param name="printStyle">
        /// Объект <see cref="MonthlyPrintStyle"/>, описывающий настройки печати.
        /// Контрол <see cref="MonthlyPrintOptionsControl"/> будет его конфигурировать.
        /// </param>
        public MonthlyPrintOptionsControl(DevExpress.XtraPrinting.PrintableComponentLink printableComponentLink,
            DevExpress.XtraScheduler.SchedulerControl schedulerControl, MonthlyPrintStyle printStyle)
        {
            if (printableComponentLink == null)
            {
                throw new ArgumentNullException(nameof(printableComponentLink));
            }
            if (schedulerControl == null)
            {
                throw new ArgumentNullException(nameof(schedulerControl));
            }
            if (printStyle == null)
            {
                throw new ArgumentNullException(nameof(printStyle));
            }

            _printableComponentLink = printableComponentLink;
            _schedulerControl = schedulerControl;
            _printStyle = printStyle;

            // The guard must exist before any date handler can run. The handlers are subscribed
            // only later, in OnLoad.
            _dateUpdateGuard = new ReferenceCounter();

            InitializeComponent();
            // Must come after InitializeComponent, because printStyleControl is created there and
            // is null before that call.
            printStyleControl.Initialize(_printStyle, _printableComponentLink);
        }

        #region Overriden methods

        //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// При создании контрола сохраняет состояние контролов настройки.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer, the style isn't loaded and no handlers are attached, so design-time
            // changes don't write to the style.
            if (DesignMode)
            {
                return;
            }

            // Runs before SetEvents, so filling the editors from the style doesn't fire the
            // handlers. Those would write the same values back and rebuild the document once for
            // each editor.
            LoadPrintStyleSettings();

            SetEvents();
        }

        private void SetEvents()
        {
            // EditValueChanging is used rather than EditValueChanged, so the style is updated from
            // the incoming value before the editor has taken it.
            layoutPreview.EditValueChanging += LayoutPreview_EditValueChanging;

            chkPrintWeekends.CheckedChanged += chkPrintWeekends_CheckedChanged;
            chkOneMonthPerPage.CheckedChanged += chkOneMonthPerPage_CheckedChanged;
            chkCompressWeekends.CheckedChanged += chkCompressWeekends_CheckedChanged;

            //задаем события для даты начала и конца, только при событии DateTimeChanged
            dtpStart.DateTimeChanged += dtpStart_DateTimeChanged;
            dtpEnd.DateTimeChanged += dtpEnd_DateTimeChanged;
        }

        /// <summary>
        /// Освобождает все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">
        /// Значение true, если управляемые ресурсы должны быть удалены; иначе — false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here. The link, scheduler and style come
            // from the caller and are left alone.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //////////////////////////////////////////////////////////////////////////
        #endregion


        #region Обработка событий

        private void chkCompressWeekends_CheckedChanged(object sender, EventArgs e)
        {
            // Each checkbox handler sets one flag on the style and rebuilds the whole document.
            // Toggling three boxes therefore rebuilds it three times.
            _printStyle.CompressWeekend = chkCompressWeekends.Checked;
            _printableComponentLink.CreateDocument();
        }

        private void chkOneMonthPerPage_CheckedChanged(object sender, EventArgs e)
        {
            _printStyle.OneMonthPerPage = chkOneMonthPerPage.Checked;
            _printableComponentLink.CreateDocument();
        }

        private void chkPrintWeekends_CheckedChanged(object sender, EventArgs e)
        {
            _printStyle.PrintWeekends = chkPrintWeekends.Checked;
            _printableComponentLink.CreateDocument();
        }

        private void LayoutPreview_EditValueChanging(object sender,
            DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // The editor's value is a bool, matching what LoadPrintStyleSettings stores: true
            // means TwoPages and false means OnePage. A value that isn't a bool makes this cast
            // throw.
            _printStyle.Layout = ((bool) e.NewValue)
                ? PageLayout.TwoPages
                : PageLayout.OnePage;

            _printableComponentLink.CreateDocument();
        }

        private void dtpStart_DateTimeChanged(object sender, EventArgs e)
        {
            // This is an echo of the handler's own write to dtpStart. The outer call is still
            // running and will update the style itself.
            if (_dateUpdateGuard.IsHeld())
            {
                return;
            }

            // A MinValue date is treated as no date and replaced with today's date, with the time
            // part dropped.
            if (dtpStart.DateTime == DateTime.MinValue)
            {
                _dateUpdateGuard.Acquire();
                dtpStart.DateTime = _dateTimeService.GetCurrentTime().Date;
                _dateUpdateGuard.Release();
            }

            //дата начала не может быть позже даты конца
            if (dtpStart.DateTime > dtpEnd.DateTime)
            {
                _dateUpdateGuard.Acquire();
                dtpStart.DateTime = dtpEnd.DateTime;
                _dateUpdateGuard.Release();
            }

            // The value saved is the adjusted editor value, never the raw input. The style's range
            // therefore stays ordered: start is never after end.
            _printStyle.StartRangeDate = dtpStart.DateTime;
            _printableComponentLink.CreateDocument();
        }

        private void dtpEnd_DateTimeChanged(object sender, EventArgs e)
        {
            if (_dateUpdateGuard.IsHeld())
            {
                return;
            }

            // Mirrors the start handler: an empty end date becomes today's date.
            if (dtpEnd.DateTime == DateTime.MinValue)
            {
                _dateUpdateGuard.Acquire();
                dtpEnd.DateTime = _dateTimeService.GetCurrentTime().Date;
                _dateUpdateGuard.Release();
            }

            //дата конца не может быть раньше даты начала
            if (dtpEnd.DateTime < dtpStart.DateTime)
            {
                _dateUpdateGuard.Acquire();
                dtpEnd.DateTime = dtpStart.DateTime;
                _dateUpdateGuard.Release();
            }

            // Only EndRangeDate is written here. StartRangeDate is left as the start handler last
            // saved it.
            _printStyle.EndRangeDate = dtpEnd.DateTime;

            _printableComponentLink.CreateDocument();
        }

        #endregion



        /// <summary>
        ///  Загрузка настроек печати в контролы.
        /// </summary>
        private void LoadPrintStyleSettings()
        {
            // The handlers aren't attached yet, so these values go into the editors without the
            // start/end check. A stored range with start after end stays that way until one of the
            // dates is edited.
            dtpStart.DateTime = _printStyle.StartRangeDate;
            dtpEnd.DateTime = _printStyle.EndRangeDate;

            // The layout enum is turned into the bool that the layout editor works with. The
            // handler at EditValueChanging converts it back.
            layoutPreview.EditValue = (_printStyle.Layout == PageLayout.TwoPages);

            chkPrintWeekends.Checked = _printStyle.PrintWeekends;
            chkOneMonthPerPage.Checked = _printStyle.OneMonthPerPage;
            chkCompressWeekends.Checked = _printStyle.CompressWeekend;
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds three stacked layout groups, all inside one layout control. The date range group
        /// is at the top (y 0), the options checkboxes are below it (y 92), and the print style
        /// control is at the bottom (y 229). Captions, masks and combo items are read from the
        /// control's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonthlyPrintOptionsControl));
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.printStyleControl = new Polenter.DesktopReminder.Design.Printing.Controls.PrintStyleControl();
            this.chkCompressWeekends = new DevExpress.XtraEditors.CheckEdit();
            this.chkOneMonthPerPage = new DevExpress.XtraEditors.CheckEdit();
            this.chkPrintWeekends = new DevExpress.XtraEditors.CheckEdit();
            this.layoutPreview = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.dtpEnd = new DevExpress.XtraEditors.DateEdit();
            this.dtpStart = new DevExpress.XtraEditors.DateEdit();
            this.rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.optionsGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutPreviewItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.printWeekendsItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.oneMonthPerPageItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.compressWeekendsItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.dateRangeGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.startDateItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.endDateItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.printStyleGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.printStyleItem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCompressWeekends.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOneMonthPerPage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintWeekends.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionsGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPreviewItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printWeekendsItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.oneMonthPerPageItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compressWeekendsItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printStyleGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printStyleItem)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            resources.ApplyResources(this.layoutControl, "layoutControl");
            this.layoutControl.Controls.Add(this.printStyleControl);
            this.layoutControl.Controls.Add(this.chkCompressWeekends);
            this.layoutControl.Controls.Add(this.chkOneMonthPerPage);
            this.layoutControl.Controls.Add(this.chkPrintWeekends);
            this.layoutControl.Controls.Add(this.layoutPreview);
            this.layoutControl.Controls.Add(this.dtpEnd);
            this.layoutControl.Controls.Add(this.dtpStart);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(449, 214, 250, 350);
            this.layoutControl.Root = this.rootGroup;
            // 
            // printStyleControl
            // 
            resources.ApplyResources(this.printStyleControl, "printStyleControl");
            this.printStyleControl.Name = "printStyleControl";
            // 
            // chkCompressWeekends
            // 
            resources.ApplyResources(this.chkCompressWeekends, "chkCompressWeekends");
            this.chkCompressWeekends.Name = "chkCompressWeekends";
            this.chkCompressWeekends.Properties.AccessibleDescription = resources.GetString("chkCompressWeekends.Properties.AccessibleDescription");
            this.chkCompressWeekends.Properties.AccessibleName = resources.GetString("chkCompressWeekends.Properties.AccessibleName");
            this.chkCompressWeekends.Properties.AutoHeight = ((bool)(resources.GetObject("chkCompressWeekends.Properties.AutoHeight")));
            this.chkCompressWeekends.Properties.Caption = resources.GetString("chkCompressWeekends.Properties.Caption");
            this.chkCompressWeekends.Properties.DisplayValueChecked = resources.GetString("chkCompressWeekends.Properties.DisplayValueChecked");
            this.chkCompressWeekends.Properties.DisplayValueGrayed = resources.GetString("chkCompressWeekends.Properties.DisplayValueGrayed");
            this.chkCompressWeekends.Properties.DisplayValueUnchecked = resources.GetString("chkCompressWeekends.Properties.DisplayValueUnchecked");
            this.chkCompressWeekends.StyleController = this.layoutControl;
            // 
            // chkOneMonthPerPage
            // 
            resources.ApplyResources(this.chkOneMonthPerPage, "chkOneMonthPerPage");
            this.chkOneMonthPerPage.Name = "chkOneMonthPerPage";
            this.chkOneMonthPerPage.Properties.AccessibleDescription = resources.GetString("chkOneMonthPerPage.Properties.AccessibleDescription");
            this.chkOneMonthPerPage.Properties.AccessibleName = resources.GetString("chkOneMonthPerPage.Properties.AccessibleName");
            this.chkOneMonthPerPage.Properties.AutoHeight = ((bool)(resources.GetObject("chkOneMonthPerPage.Properties.AutoHeight")));
            this.chkOneMonthPerPage.Properties.Caption = resources.GetString("chkOneMonthPerPage.Properties.Caption");
            this.chkOneMonthPerPage.Properties.DisplayValueChecked = resources.GetString("chkOneMonthPerPage.Properties.DisplayValueChecked");
            this.chkOneMonthPerPage.Properties.DisplayValueGrayed = resources.GetString("chkOneMonthPerPage.Properties.DisplayValueGrayed");
            this.chkOneMonthPerPage.Properties.DisplayValueUnchecked = resources.GetString("chkOneMonthPerPage.Properties.DisplayValueUnchecked");
            this.chkOneMonthPerPage.StyleController = this.layoutControl;
            // 
            // chkPrintWeekends
            // 
            resources.ApplyResources(this.chkPrintWeekends, "chkPrintWeekends");
            this.chkPrintWeekends.Name = "chkPrintWeekends";
            this.chkPrintWeekends.Properties.AccessibleDescription = resources.GetString("chkPrintWeekends.Properties.AccessibleDescription");
            this.chkPrintWeekends.Properties.AccessibleName = resources.GetString("chkPrintWeekends.Properties.AccessibleName");
            this.chkPrintWeekends.Properties.AutoHeight = ((bool)(resources.GetObject("chkPrintWeekends.Properties.AutoHeight")));
            this.chkPrintWeekends.Properties.Caption = resources.GetString("chkPrintWeekends.Properties.Caption");
            this.chkPrintWeekends.Properties.DisplayValueChecked = resources.GetString("chkPrintWeekends.Properties.DisplayValueChecked");
            this.chkPrintWeekends.Properties.DisplayValueGrayed = resources.GetString("chkPrintWeekends.Properties.DisplayValueGrayed");
            this.chkPrintWeekends.Properties.DisplayValueUnchecked = resources.GetString("chkPrintWeekends.Properties.DisplayValueUnchecked");
            this.chkPrintWeekends.StyleController = this.layoutControl;
            // 
            // layoutPreview
            // 
            resources.ApplyResources(this.layoutPreview, "layoutPreview");
            this.layoutPreview.Name = "layoutPreview";
            this.layoutPreview.Properties.AccessibleDescription = resources.GetString("layoutPreview.Properties.AccessibleDescription");
            this.layoutPreview.Properties.AccessibleName = resources.GetString("layoutPreview.Properties.AccessibleName");
            this.layoutPreview.Properties.AutoHeight = ((bool)(resources.GetObject("layoutPreview.Properties.AutoHeight")));
            this.layoutPreview.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("layoutPreview.Properties.Buttons"))))});
            this.layoutPreview.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("layoutPreview.Properties.GlyphAlignment")));
            this.layoutPreview.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("layoutPreview.Properties.Items"), resources.GetObject("layoutPreview.Properties.Items1"), ((int)(resources.GetObject("layoutPreview.Properties.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("layoutPreview.Properties.Items3"), resources.GetObject("layoutPreview.Properties.Items4"), ((int)(resources.GetObject("layoutPreview.Properties.Items5"))))});
            this.layoutPreview.Properties.NullValuePrompt = resources.GetString("layoutPreview.Properties.NullValuePrompt");
            this.layoutPreview.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("layoutPreview.Properties.NullValuePromptShowForEmptyValue")));
            this.layoutPreview.StyleController = this.layoutControl;
            // 
            // dtpEnd
            // 
            resources.ApplyResources(this.dtpEnd, "dtpEnd");
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Properties.AccessibleDescription = resources.GetString("dtpEnd.Properties.AccessibleDescription");
            this.dtpEnd.Properties.AccessibleName = resources.GetString("dtpEnd.Properties.AccessibleName");
            this.dtpEnd.Properties.AutoHeight = ((bool)(resources.GetObject("dtpEnd.Properties.AutoHeight")));
            this.dtpEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dtpEnd.Properties.Buttons"))))});
            this.dtpEnd.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("dtpEnd.Properties.Mask.AutoComplete")));
            this.dtpEnd.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("dtpEnd.Properties.Mask.BeepOnError")));
            this.dtpEnd.Properties.Mask.EditMask = resources.GetString("dtpEnd.Properties.Mask.EditMask");
            this.dtpEnd.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("dtpEnd.Properties.Mask.IgnoreMaskBlank")));
            this.dtpEnd.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("dtpEnd.Properties.Mask.MaskType")));
            this.dtpEnd.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("dtpEnd.Properties.Mask.PlaceHolder")));
            this.dtpEnd.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("dtpEnd.Properties.Mask.SaveLiteral")));
            this.dtpEnd.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("dtpEnd.Properties.Mask.ShowPlaceHolders")));
            this.dtpEnd.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("dtpEnd.Properties.Mask.UseMaskAsDisplayFormat")));
            this.dtpEnd.Properties.NullValuePrompt = resources.GetString("dtpEnd.Properties.NullValuePrompt");
            this.dtpEnd.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("dtpEnd.Properties.NullValuePromptShowForEmptyValue")));
            this.dtpEnd.Properties.VistaTimeProperties.AccessibleDescription = resources.GetString("dtpEnd.Properties.VistaTimeProperties.AccessibleDescription");
            this.dtpEnd.Properties.VistaTimeProperties.AccessibleName = resources.GetString("dtpEnd.Properties.VistaTimeProperties.AccessibleName");
            this.dtpEnd.Properties.VistaTimeProperties.AutoHeight = ((bool)(resources.GetObject("dtpEnd.Properties.VistaTimeProperties.AutoHeight")));
            this.dtpEnd.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtpEnd.Properties.VistaTimeProperties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("dtpEnd.Properties.VistaTimeProperties.Mask.AutoComplete")));
            this.dtpEnd.Properties.VistaTimeProperties.Mask.BeepOnError = ((bool)(resources.GetObject("dtpEnd.Properties.VistaTimeProperties.Mask.BeepOnError")));
            this.dtpEnd.Properties.VistaTimeProperties.Mask.EditMask = resources.GetString("dtpEnd.Properties.VistaTimeProperties.Mask.EditMask");
            this.dtpEnd.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("dtpEnd.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank")));
            this.dtpEnd.Properties.VistaTimeProperties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("dtpEnd.Properties.VistaTimeProperties.Mask.MaskType")));
            this.dtpEnd.Properties.VistaTimeProperties.Mask.PlaceHolder = ((char)(resources.GetObject("dtpEnd.Properties.VistaTimeProperties.Mask.PlaceHolder")));
            this.dtpEnd.Properties.VistaTimeProperties.Mask.SaveLiteral = ((bool)(resources.GetObject("dtpEnd.Properties.VistaTimeProperties.Mask.SaveLiteral")));
            this.dtpEnd.Properties.VistaTimeProperties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("dtpEnd.Properties.VistaTimeProperties.Mask.ShowPlaceHolders")));
            this.dtpEnd.Properties.VistaTimeProperties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("dtpEnd.Properties.VistaTimeProperties.Mask.UseMaskAsDisplayFormat")));
            this.dtpEnd.Properties.VistaTimeProperties.NullValuePrompt = resources.GetString("dtpEnd.Properties.VistaTimeProperties.NullValuePrompt");
            this.dtpEnd.Properties.VistaTimeProperties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("dtpEnd.Properties.VistaTimeProperties.NullValuePromptShowForEmptyValue")));
            this.dtpEnd.StyleController = this.layoutControl;
            // 
            // dtpStart
            // 
            resources.ApplyResources(this.dtpStart, "dtpStart");
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Properties.AccessibleDescription = resources.GetString("dtpStart.Properties.AccessibleDescription");
            this.dtpStart.Properties.AccessibleName = resources.GetString("dtpStart.Properties.AccessibleName");
            this.dtpStart.Properties.AutoHeight = ((bool)(resources.GetObject("dtpStart.Properties.AutoHeight")));
            this.dtpStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dtpStart.Properties.Buttons"))))});
            this.dtpStart.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("dtpStart.Properties.Mask.AutoComplete")));
            this.dtpStart.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("dtpStart.Properties.Mask.BeepOnError")));
            this.dtpStart.Properties.Mask.EditMask = resources.GetString("dtpStart.Properties.Mask.EditMask");
            this.dtpStart.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("dtpStart.Properties.Mask.IgnoreMaskBlank")));
            this.dtpStart.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("dtpStart.Properties.Mask.MaskType")));
            this.dtpStart.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("dtpStart.Properties.Mask.PlaceHolder")));
            this.dtpStart.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("dtpStart.Properties.Mask.SaveLiteral")));
            this.dtpStart.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("dtpStart.Properties.Mask.ShowPlaceHolders")));
            this.dtpStart.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("dtpStart.Properties.Mask.UseMaskAsDisplayFormat")));
            this.dtpStart.Properties.NullValuePrompt = resources.GetString("dtpStart.Properties.NullValuePrompt");
            this.dtpStart.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("dtpStart.Properties.NullValuePromptShowForEmptyValue")));
            this.dtpStart.Properties.VistaTimeProperties.AccessibleDescription = resources.GetString("dtpStart.Properties.VistaTimeProperties.AccessibleDescription");
            this.dtpStart.Properties.VistaTimeProperties.AccessibleName = resources.GetString("dtpStart.Properties.VistaTimeProperties.AccessibleName");
            this.dtpStart.Properties.VistaTimeProperties.AutoHeight = ((bool)(resources.GetObject("dtpStart.Properties.VistaTimeProperties.AutoHeight")));
            this.dtpStart.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtpStart.Properties.VistaTimeProperties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("dtpStart.Properties.VistaTimeProperties.Mask.AutoComplete")));
            this.dtpStart.Properties.VistaTimeProperties.Mask.BeepOnError = ((bool)(resources.GetObject("dtpStart.Properties.VistaTimeProperties.Mask.BeepOnError")));
            this.dtpStart.Properties.VistaTimeProperties.Mask.EditMask = resources.GetString("dtpStart.Properties.VistaTimeProperties.Mask.EditMask");
            this.dtpStart.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("dtpStart.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank")));
            this.dtpStart.Properties.VistaTimeProperties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("dtpStart.Properties.VistaTimeProperties.Mask.MaskType")));
            this.dtpStart.Properties.VistaTimeProperties.Mask.PlaceHolder = ((char)(resources.GetObject("dtpStart.Properties.VistaTimeProperties.Mask.PlaceHolder")));
            this.dtpStart.Properties.VistaTimeProperties.Mask.SaveLiteral = ((bool)(resources.GetObject("dtpStart.Properties.VistaTimeProperties.Mask.SaveLiteral")));
            this.dtpStart.Properties.VistaTimeProperties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("dtpStart.Properties.VistaTimeProperties.Mask.ShowPlaceHolders")));
            this.dtpStart.Properties.VistaTimeProperties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("dtpStart.Properties.VistaTimeProperties.Mask.UseMaskAsDisplayFormat")));
            this.dtpStart.Properties.VistaTimeProperties.NullValuePrompt = resources.GetString("dtpStart.Properties.VistaTimeProperties.NullValuePrompt");
            this.dtpStart.Properties.VistaTimeProperties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("dtpStart.Properties.VistaTimeProperties.NullValuePromptShowForEmptyValue")));
            this.dtpStart.StyleController = this.layoutControl;
            // 
            // rootGroup
            // 
            resources.ApplyResources(this.rootGroup, "rootGroup");
            this.rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.rootGroup.GroupBordersVisible = false;
            this.rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.optionsGroup,
            this.dateRangeGroup,
            this.printStyleGroup});
            this.rootGroup.Location = new System.Drawing.Point(0, 0);
            this.rootGroup.Name = "rootGroup";
            this.rootGroup.Size = new System.Drawing.Size(276, 424);
            this.rootGroup.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.rootGroup.TextVisible = false;
            // 
            // optionsGroup
            // 
            resources.ApplyResources(this.optionsGroup, "optionsGroup");
            this.optionsGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutPreviewItem,
            this.printWeekendsItem,
            this.oneMonthPerPageItem,
            this.compressWeekendsItem});
            this.optionsGroup.Location = new System.Drawing.Point(0, 92);
            this.optionsGroup.Name = "optionsGroup";
            this.optionsGroup.Size = new System.Drawing.Size(256, 137);
            // 
            // layoutPreviewItem
            // 
            this.layoutPreviewItem.Control = this.layoutPreview;
            resources.ApplyResources(this.layoutPreviewItem, "layoutPreviewItem");
            this.layoutPreviewItem.Location = new System.Drawing.Point(0, 0);
            this.layoutPreviewItem.Name = "layoutPreviewItem";
            this.layoutPreviewItem.Size = new System.Drawing.Size(232, 24);
            this.layoutPreviewItem.TextSize = new System.Drawing.Size(0, 0);
            this.layoutPreviewItem.TextToControlDistance = 0;
            this.layoutPreviewItem.TextVisible = false;
            // 
            // printWeekendsItem
            // 
            this.printWeekendsItem.Control = this.chkPrintWeekends;
            resources.ApplyResources(this.printWeekendsItem, "printWeekendsItem");
            this.printWeekendsItem.Location = new System.Drawing.Point(0, 24);
            this.printWeekendsItem.Name = "printWeekendsItem";
            this.printWeekendsItem.Size = new System.Drawing.Size(232, 23);
            this.printWeekendsItem.TextSize = new System.Drawing.Size(0, 0);
            this.printWeekendsItem.TextToControlDistance = 0;
            this.printWeekendsItem.TextVisible = false;
            // 
            // oneMonthPerPageItem
            // 
            this.oneMonthPerPageItem.Control = this.chkOneMonthPerPage;
            resources.ApplyResources(this.oneMonthPerPageItem, "oneMonthPerPageItem");
            this.oneMonthPerPageItem.Location = new System.Drawing.Point(0, 70);
            this.oneMonthPerPageItem.Name = "oneMonthPerPageItem";
            this.oneMonthPerPageItem.Size = new System.Drawing.Size(232, 23);
            this.oneMonthPerPageItem.TextSize = new System.Drawing.Size(0, 0);
            this.oneMonthPerPageItem.TextToControlDistance = 0;
            this.oneMonthPerPageItem.TextVisible = false;
            // 
            // compressWeekendsItem
            // 
            this.compressWeekendsItem.Control = this.chkCompressWeekends;
            resources.ApplyResources(this.compressWeekendsItem, "compressWeekendsItem");
            this.compressWeekendsItem.Location = new System.Drawing.Point(0, 47);
            this.compressWeekendsItem.Name = "compressWeekendsItem";
            this.compressWeekendsItem.Size = new System.Drawing.Size(232, 23);
            this.compressWeekendsItem.TextSize = new System.Drawing.Size(0, 0);
            this.compressWeekendsItem.TextToControlDistance = 0;
            this.compressWeekendsItem.TextVisible = false;
            // 
            // dateRangeGroup
            // 
            resources.ApplyResources(this.dateRangeGroup, "dateRangeGroup");
            this.dateRangeGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.startDateItem,
            this.endDateItem});
            this.dateRangeGroup.Location = new System.Drawing.Point(0, 0);
            this.dateRangeGroup.Name = "dateRangeGroup";
            this.dateRangeGroup.Size = new System.Drawing.Size(256, 92);
            // 
            // startDateItem
            // 
            this.startDateItem.Control = this.dtpStart;
            resources.ApplyResources(this.startDateItem, "startDateItem");
            this.startDateItem.Location = new System.Drawing.Point(0, 0);
            this.startDateItem.Name = "startDateItem";
            this.startDateItem.Size = new System.Drawing.Size(232, 24);
            this.startDateItem.TextSize = new System.Drawing.Size(58, 13);
            // 
            // endDateItem
            // 
            this.endDateItem.Control = this.dtpEnd;
            resources.ApplyResources(this.endDateItem, "endDateItem");
            this.endDateItem.Location = new System.Drawing.Point(0, 24);
            this.endDateItem.Name = "endDateItem";
            this.endDateItem.Size = new System.Drawing.Size(232, 24);
            this.endDateItem.TextSize = new System.Drawing.Size(58, 13);
            // 
            // printStyleGroup
            // 
            resources.ApplyResources(this.printStyleGroup, "printStyleGroup");
            this.printStyleGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.printStyleItem});
            this.printStyleGroup.Location = new System.Drawing.Point(0, 229);
            this.printStyleGroup.Name = "printStyleGroup";
            this.printStyleGroup.Size = new System.Drawing.Size(256, 175);
            // 
            // printStyleItem
            // 
            this.printStyleItem.Control = this.printStyleControl;
            resources.ApplyResources(this.printStyleItem, "printStyleItem");
            this.printStyleItem.Location = new System.Drawing.Point(0, 0);
            this.printStyleItem.Name = "printStyleItem";
            this.printStyleItem.Size = new System.Drawing.Size(232, 131);
            this.printStyleItem.TextSize = new System.Drawing.Size(0, 0);
            this.printStyleItem.TextToControlDistance = 0;
            this.printStyleItem.TextVisible = false;
            // 
            // MonthlyPrintOptionsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Name = "MonthlyPrintOptionsControl";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkCompressWeekends.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOneMonthPerPage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintWeekends.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPreview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionsGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPreviewItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printWeekendsItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.oneMonthPerPageItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compressWeekendsItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printStyleGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printStyleItem)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
