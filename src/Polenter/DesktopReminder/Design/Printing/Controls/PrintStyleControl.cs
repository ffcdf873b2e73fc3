/*
 * Edits a scheduler print style object, either a timeline style or a layout-based one, through
 * three editors: a color-mode image combo, an appointment font picker and a header check box.
 * Initialize must run before the control loads, because OnLoad reads the style to fill the editors
 * and only then subscribes the change handlers, so filling the editors does not trigger them. Each
 * handler writes its value into the shared style object and calls CreateDocument on the link, so
 * the document is rebuilt with the new setting. The nested FontPickerEditor relays the font
 * combo's changes and opens a font dialog from its button, and FontValue wraps a Font for display
 * in that combo.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using Polenter.DesktopReminder.Properties;
using DevExpress.XtraScheduler.Printing;

namespace Polenter.DesktopReminder.Design.Printing.Controls
{
    public partial class PrintStyleControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Link whose document is rebuilt after every edit.
        /// </summary>
        private PrintableComponentLink link;
        /// <summary>
        /// Style object edited in place; typed as object, so every access casts according to
        /// isTimelineStyle.
        /// </summary>
        private object style;
        /// <summary>
        /// True only when the style's runtime type is exactly TimelinePrintStyle; it picks the cast
        /// used by every accessor below.
        /// </summary>
        private bool isTimelineStyle;
        /// <summary>
        /// Created in OnLoad, not in the constructor, so it exists only after the control has
        /// loaded outside the designer.
        /// </summary>
        private FontPickerEditor fontPickerEditor;
        private IContainer components;
        private LayoutControl flcMain;
        private LayoutControlGroup lcgRoot;
        private ImageComboBoxEdit icbStyle;
        private CheckEdit chbShowHeader;
        private LayoutControlItem lciStyle;
        private LayoutControlItem lciShowHeaders;
        private ComboBoxEdit cmbApptTextFont;
        private LayoutControlItem lciApptTextFont;

        /// <summary>
        /// Values 0 to 2 are stored in icbStyle as ints by UpdateControls and cast back from the
        /// combo's new value in its changing handler.
        /// </summary>
        private enum ColorModeOption
        {
            FullColor = 0,
            GrayScale = 1,
            BlackAndWhite = 2
        }

        public PrintStyleControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes control with the link and the style;
        /// </summary>
        public void Initialize(object style, PrintableComponentLink link)
        {
            this.style = style;
            // Exact type comparison, so a subclass of TimelinePrintStyle is not treated as a
            // timeline style.
            isTimelineStyle = style.GetType() == typeof(TimelinePrintStyle);
            // Any style that is neither TimelinePrintStyle nor derived from SchedulerPrintStyle
            // throws, but the style field has already been replaced while the link field has not.
            if (!isTimelineStyle && !(style.GetType().IsSubclassOf(typeof(SchedulerPrintStyle))))
                throw new InvalidCastException("Sorry, unknown instance class: " + style.GetType()); 
            this.link = link;
        }

        #region Event handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer, editor filling and handler wiring are skipped.
            if (DesignMode)
                return;
            // The picker subscribes to the combo here, but FontChanging has no listener until
            // AttachEvents, so the font assigned by UpdateControls is not written back to the
            // style.
            this.fontPickerEditor = new FontPickerEditor(cmbApptTextFont);
            UpdateControls();
            // Must follow UpdateControls; attached earlier, the initial values would edit the
            // style and rebuild the document.
            AttachEvents();
        }

        private bool ShowSchedulerHeader()
        {
            return isTimelineStyle ? (style as PrintStyleWithAppointmentHeight).CalendarHeaderVisible :
                ((PrintStyleWithAppointmentHeight)(style as LayoutPrintStyle)).CalendarHeaderVisible;
        }

        private void AttachEvents()
        {
            chbShowHeader.CheckedChanged += CheckEdit1_CheckedChanged;
            fontPickerEditor.FontChanging += FontPickerEditor_FontChanging;
            icbStyle.EditValueChanging += ImageComboBoxEdit1_EditValueChanging;
        }

        private void FontPickerEditor_FontChanging(object sender, ChangingEventArgs e)
        {
            // A null value is rejected and the combo keeps its current font.
            if (e.NewValue == null)
            {
                e.Cancel = true;
                return;
            }
            // The drop-down items are plain strings from resources, so picking one is cancelled;
            // only a FontValue, which the dialog button produces, gets through.
            if (e.NewValue.GetType() == typeof(string))
            {
                e.Cancel = true;
                return;
            }
            FontValue fontValue = (FontValue)e.NewValue;
            Font newFont = fontValue != null ? fontValue.GetFont() : null;
            if (isTimelineStyle)
                (style as PrintStyleWithAppointmentHeight).AppointmentFont = newFont;
            else
                (style as LayoutPrintStyle).AppointmentFont = newFont;
            // Rebuilds the document so the new font shows; runs during the changing event, before
            // the combo commits the value.
            link.CreateDocument();
        }

        private void ImageComboBoxEdit1_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Unboxes the item value, so each combo item must carry an int that maps to a
            // ColorModeOption.
            ColorModeOption newStyle = (ColorModeOption)e.NewValue;
            UpdateFormStyle(newStyle);
            link.CreateDocument();
        }

        private void CheckEdit1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (isTimelineStyle)
                (style as PrintStyleWithAppointmentHeight).CalendarHeaderVisible = chbShowHeader.Checked;
            else
                ((PrintStyleWithAppointmentHeight)(style as LayoutPrintStyle)).CalendarHeaderVisible = chbShowHeader.Checked;
            link.CreateDocument();
        }

        #endregion

        private void UpdateControls()
        {
            // Form Style
            icbStyle.EditValue = (int)CurrentFormStyle;
            // Font
            cmbApptTextFont.EditValue = new FontValue(CurrentFont);
            // Show Scheduler header
            chbShowHeader.Checked = ShowSchedulerHeader();
        }

        #region __Properties_for_ctls

        private Font CurrentFont
        {
            get
            {
                return isTimelineStyle ? (style as PrintStyleWithAppointmentHeight).AppointmentFont : 
                    ((LayoutPrintStyle)(style as LayoutPrintStyle)).AppointmentFont;
            }
        }

        private ColorModeOption CurrentFormStyle
        {
            get
            {
                PrintColorConverter currentStyle = GetCurrentFormStyle();
                // Exact type checks: any other converter, including a subclass of these two, reads
                // as FullColor.
                if (currentStyle.GetType() == typeof(GrayScaleColorConverter)) 
                    return ColorModeOption.GrayScale;
                if (currentStyle.GetType() == typeof(BlackAndWhiteColorConverter)) 
                    return ColorModeOption.BlackAndWhite;
                return ColorModeOption.FullColor;
            }
        }

        private PrintColorConverter GetCurrentFormStyle()
        {
            return isTimelineStyle ? (style as PrintStyleWithAppointmentHeight).ColorConverter :
                ((LayoutPrintStyle)(style as LayoutPrintStyle)).ColorConverter;
        }

        /// <summary>
        /// Used by event handlers
        /// </summary>
        private void UpdateFormStyle(ColorModeOption style)
        {
            // The default shares the FullColor branch, so an undefined value such as 5 applies
            // full color.
            switch (style) 
            {
                case ColorModeOption.FullColor:
                default:
                    UpdateColorsOnForm(PrintColorConverter.FullColor);
                    break;
                case ColorModeOption.GrayScale:
                    UpdateColorsOnForm(PrintColorConverter.GrayScaleColor);
                    break;
                case ColorModeOption.BlackAndWhite:
                    UpdateColorsOnForm(PrintColorConverter.BlackAndWhiteColor);
                    break;
            }
        }

        /// <summary>
        /// Called by UpdateFormStyle() only
        /// </summary>
        private void UpdateColorsOnForm(PrintColorConverter colorConverter)
        {
            // Same assignment reached through the cast that matches the style's kind.
            if (!isTimelineStyle)
                (style as LayoutPrintStyle).ColorConverter = colorConverter;
            else
                (style as PrintStyleWithAppointmentHeight).ColorConverter = colorConverter;
        }
        #endregion

        /// <summary>
        /// Disposes the designer component container before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private partial class FontPickerEditor
        {
            /// <summary>
            /// Font combo this helper watches; it never replaces it.
            /// </summary>
            private readonly ComboBoxEdit editor;

            public FontPickerEditor(ComboBoxEdit editor)
            {
                this.editor = editor;
                AttachEvents();
            }

            public event ChangingEventHandler FontChanging;

            private void OnFontChanging(ChangingEventArgs e)
            {
                // Copied to a local so the null check and the call use the same delegate.
                ChangingEventHandler handler = FontChanging;
                // Passes the combo's own ChangingEventArgs, so a listener setting Cancel cancels
                // the combo's change.
                if (handler != null)
                    handler(this, e);
            }

            private void AttachEvents()
            {
                editor.ButtonClick += Editor_ButtonClick;
                editor.EditValueChanging += Editor_EditValueChanging;
            }

            private void Editor_EditValueChanging(object sender, ChangingEventArgs e)
            {
                OnFontChanging(e);
            }

            private void Editor_ButtonClick(object sender, ButtonPressedEventArgs e)
            {
                using (FontDialog dialog = new FontDialog())
                {
                    dialog.FontMustExist = true;
                    // The combo value is expected to be a FontValue or null; null leaves the
                    // dialog without a preset font.
                    FontValue current = (FontValue)editor.EditValue;
                    dialog.Font = current != null ? current.GetFont() : null;
                    // Only OK writes back; the new FontValue raises EditValueChanging, which
                    // reaches FontChanging and so the style.
                    if (dialog.ShowDialog() == DialogResult.OK)
                        editor.EditValue = new FontValue(dialog.Font);
                }
            }
        }

        private partial class FontValue
        {
            private Font font;

            public FontValue(Font font)
            {
                SetFont(font);
            }

            public Font GetFont()
            {
                return font;
            }

            public void SetFont(Font value)
            {
                font = value;
            }

            public override string ToString()
            {
                // With no font the combo shows empty text instead of formatting a null.
                if (GetFont() == null)
                    return string.Empty;
                // The resource format string receives the size in points first and the font name
                // second.
                return string.Format(Resources.Font_SizeAndName, GetFont().SizeInPoints, GetFont().Name);
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintStyleControl));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            this.flcMain = new DevExpress.XtraLayout.LayoutControl();
            this.icbStyle = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.chbShowHeader = new DevExpress.XtraEditors.CheckEdit();
            this.cmbApptTextFont = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lcgRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciShowHeaders = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciStyle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciApptTextFont = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.flcMain)).BeginInit();
            this.flcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icbStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbShowHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbApptTextFont.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciShowHeaders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApptTextFont)).BeginInit();
            this.SuspendLayout();
            // 
            // flcMain
            // 
            resources.ApplyResources(this.flcMain, "flcMain");
            this.flcMain.Controls.Add(this.icbStyle);
            this.flcMain.Controls.Add(this.chbShowHeader);
            this.flcMain.Controls.Add(this.cmbApptTextFont);
            this.flcMain.Name = "flcMain";
            this.flcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(947, 175, 250, 350);
            this.flcMain.Root = this.lcgRoot;
            // 
            // icbStyle
            // 
            resources.ApplyResources(this.icbStyle, "icbStyle");
            this.icbStyle.Name = "icbStyle";
            this.icbStyle.Properties.AccessibleDescription = resources.GetString("icbStyle.Properties.AccessibleDescription");
            this.icbStyle.Properties.AccessibleName = resources.GetString("icbStyle.Properties.AccessibleName");
            this.icbStyle.Properties.AutoHeight = ((bool)(resources.GetObject("icbStyle.Properties.AutoHeight")));
            this.icbStyle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("icbStyle.Properties.Buttons"))))});
            this.icbStyle.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("icbStyle.Properties.GlyphAlignment")));
            this.icbStyle.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("icbStyle.Properties.Items"), resources.GetObject("icbStyle.Properties.Items1"), ((int)(resources.GetObject("icbStyle.Properties.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("icbStyle.Properties.Items3"), resources.GetObject("icbStyle.Properties.Items4"), ((int)(resources.GetObject("icbStyle.Properties.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("icbStyle.Properties.Items6"), resources.GetObject("icbStyle.Properties.Items7"), ((int)(resources.GetObject("icbStyle.Properties.Items8"))))});
            this.icbStyle.Properties.NullValuePrompt = resources.GetString("icbStyle.Properties.NullValuePrompt");
            this.icbStyle.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("icbStyle.Properties.NullValuePromptShowForEmptyValue")));
            this.icbStyle.StyleController = this.flcMain;
            // 
            // chbShowHeader
            // 
            resources.ApplyResources(this.chbShowHeader, "chbShowHeader");
            this.chbShowHeader.Name = "chbShowHeader";
            this.chbShowHeader.Properties.AccessibleDescription = resources.GetString("chbShowHeader.Properties.AccessibleDescription");
            this.chbShowHeader.Properties.AccessibleName = resources.GetString("chbShowHeader.Properties.AccessibleName");
            this.chbShowHeader.Properties.AutoHeight = ((bool)(resources.GetObject("chbShowHeader.Properties.AutoHeight")));
            this.chbShowHeader.Properties.Caption = resources.GetString("chbShowHeader.Properties.Caption");
            this.chbShowHeader.Properties.DisplayValueChecked = resources.GetString("chbShowHeader.Properties.DisplayValueChecked");
            this.chbShowHeader.Properties.DisplayValueGrayed = resources.GetString("chbShowHeader.Properties.DisplayValueGrayed");
            this.chbShowHeader.Properties.DisplayValueUnchecked = resources.GetString("chbShowHeader.Properties.DisplayValueUnchecked");
            this.chbShowHeader.StyleController = this.flcMain;
            // 
            // cmbApptTextFont
            // 
            resources.ApplyResources(this.cmbApptTextFont, "cmbApptTextFont");
            this.cmbApptTextFont.Name = "cmbApptTextFont";
            this.cmbApptTextFont.Properties.AccessibleDescription = resources.GetString("cmbApptTextFont.Properties.AccessibleDescription");
            this.cmbApptTextFont.Properties.AccessibleName = resources.GetString("cmbApptTextFont.Properties.AccessibleName");
            this.cmbApptTextFont.Properties.AutoHeight = ((bool)(resources.GetObject("cmbApptTextFont.Properties.AutoHeight")));
            resources.ApplyResources(serializableAppearanceObject1, "serializableAppearanceObject1");
            resources.ApplyResources(serializableAppearanceObject2, "serializableAppearanceObject2");
            this.cmbApptTextFont.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbApptTextFont.Properties.Buttons"))), resources.GetString("cmbApptTextFont.Properties.Buttons1"), ((int)(resources.GetObject("cmbApptTextFont.Properties.Buttons2"))), ((bool)(resources.GetObject("cmbApptTextFont.Properties.Buttons3"))), ((bool)(resources.GetObject("cmbApptTextFont.Properties.Buttons4"))), ((bool)(resources.GetObject("cmbApptTextFont.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cmbApptTextFont.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("cmbApptTextFont.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("cmbApptTextFont.Properties.Buttons8"), resources.GetObject("cmbApptTextFont.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbApptTextFont.Properties.Buttons10"))), ((bool)(resources.GetObject("cmbApptTextFont.Properties.Buttons11")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbApptTextFont.Properties.Buttons12"))), resources.GetString("cmbApptTextFont.Properties.Buttons13"), ((int)(resources.GetObject("cmbApptTextFont.Properties.Buttons14"))), ((bool)(resources.GetObject("cmbApptTextFont.Properties.Buttons15"))), ((bool)(resources.GetObject("cmbApptTextFont.Properties.Buttons16"))), ((bool)(resources.GetObject("cmbApptTextFont.Properties.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cmbApptTextFont.Properties.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("cmbApptTextFont.Properties.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString("cmbApptTextFont.Properties.Buttons20"), resources.GetObject("cmbApptTextFont.Properties.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbApptTextFont.Properties.Buttons22"))), ((bool)(resources.GetObject("cmbApptTextFont.Properties.Buttons23"))))});
            this.cmbApptTextFont.Properties.DropDownRows = 10;
            this.cmbApptTextFont.Properties.Items.AddRange(new object[] {
            resources.GetString("cmbApptTextFont.Properties.Items"),
            resources.GetString("cmbApptTextFont.Properties.Items1"),
            resources.GetString("cmbApptTextFont.Properties.Items2"),
            resources.GetString("cmbApptTextFont.Properties.Items3"),
            resources.GetString("cmbApptTextFont.Properties.Items4"),
            resources.GetString("cmbApptTextFont.Properties.Items5"),
            resources.GetString("cmbApptTextFont.Properties.Items6"),
            resources.GetString("cmbApptTextFont.Properties.Items7"),
            resources.GetString("cmbApptTextFont.Properties.Items8"),
            resources.GetString("cmbApptTextFont.Properties.Items9"),
            resources.GetString("cmbApptTextFont.Properties.Items10"),
            resources.GetString("cmbApptTextFont.Properties.Items11"),
            resources.GetString("cmbApptTextFont.Properties.Items12"),
            resources.GetString("cmbApptTextFont.Properties.Items13"),
            resources.GetString("cmbApptTextFont.Properties.Items14"),
            resources.GetString("cmbApptTextFont.Properties.Items15"),
            resources.GetString("cmbApptTextFont.Properties.Items16"),
            resources.GetString("cmbApptTextFont.Properties.Items17"),
            resources.GetString("cmbApptTextFont.Properties.Items18"),
            resources.GetString("cmbApptTextFont.Properties.Items19"),
            resources.GetString("cmbApptTextFont.Properties.Items20"),
            resources.GetString("cmbApptTextFont.Properties.Items21"),
            resources.GetString("cmbApptTextFont.Properties.Items22"),
            resources.GetString("cmbApptTextFont.Properties.Items23"),
            resources.GetString("cmbApptTextFont.Properties.Items24"),
            resources.GetString("cmbApptTextFont.Properties.Items25"),
            resources.GetString("cmbApptTextFont.Properties.Items26"),
            resources.GetString("cmbApptTextFont.Properties.Items27"),
            resources.GetString("cmbApptTextFont.Properties.Items28"),
            resources.GetString("cmbApptTextFont.Properties.Items29"),
            resources.GetString("cmbApptTextFont.Properties.Items30"),
            resources.GetString("cmbApptTextFont.Properties.Items31"),
            resources.GetString("cmbApptTextFont.Properties.Items32"),
            resources.GetString("cmbApptTextFont.Properties.Items33"),
            resources.GetString("cmbApptTextFont.Properties.Items34"),
            resources.GetString("cmbApptTextFont.Properties.Items35"),
            resources.GetString("cmbApptTextFont.Properties.Items36"),
            resources.GetString("cmbApptTextFont.Properties.Items37"),
            resources.GetString("cmbApptTextFont.Properties.Items38"),
            resources.GetString("cmbApptTextFont.Properties.Items39"),
            resources.GetString("cmbApptTextFont.Properties.Items40"),
            resources.GetString("cmbApptTextFont.Properties.Items41"),
            resources.GetString("cmbApptTextFont.Properties.Items42"),
            resources.GetString("cmbApptTextFont.Properties.Items43"),
            resources.GetString("cmbApptTextFont.Properties.Items44"),
            resources.GetString("cmbApptTextFont.Properties.Items45"),
            resources.GetString("cmbApptTextFont.Properties.Items46"),
            resources.GetString("cmbApptTextFont.Properties.Items47"),
            resources.GetString("cmbApptTextFont.Properties.Items48"),
            resources.GetString("cmbApptTextFont.Properties.Items49"),
            resources.GetString("cmbApptTextFont.Properties.Items50"),
            resources.GetString("cmbApptTextFont.Properties.Items51"),
            resources.GetString("cmbApptTextFont.Properties.Items52"),
            resources.GetString("cmbApptTextFont.Properties.Items53"),
            resources.GetString("cmbApptTextFont.Properties.Items54"),
            resources.GetString("cmbApptTextFont.Properties.Items55"),
            resources.GetString("cmbApptTextFont.Properties.Items56"),
            resources.GetString("cmbApptTextFont.Properties.Items57"),
            resources.GetString("cmbApptTextFont.Properties.Items58"),
            resources.GetString("cmbApptTextFont.Properties.Items59"),
            resources.GetString("cmbApptTextFont.Properties.Items60"),
            resources.GetString("cmbApptTextFont.Properties.Items61"),
            resources.GetString("cmbApptTextFont.Properties.Items62"),
            resources.GetString("cmbApptTextFont.Properties.Items63"),
            resources.GetString("cmbApptTextFont.Properties.Items64"),
            resources.GetString("cmbApptTextFont.Properties.Items65"),
            resources.GetString("cmbApptTextFont.Properties.Items66"),
            resources.GetString("cmbApptTextFont.Properties.Items67"),
            resources.GetString("cmbApptTextFont.Properties.Items68"),
            resources.GetString("cmbApptTextFont.Properties.Items69"),
            resources.GetString("cmbApptTextFont.Properties.Items70"),
            resources.GetString("cmbApptTextFont.Properties.Items71"),
            resources.GetString("cmbApptTextFont.Properties.Items72"),
            resources.GetString("cmbApptTextFont.Properties.Items73"),
            resources.GetString("cmbApptTextFont.Properties.Items74"),
            resources.GetString("cmbApptTextFont.Properties.Items75"),
            resources.GetString("cmbApptTextFont.Properties.Items76"),
            resources.GetString("cmbApptTextFont.Properties.Items77"),
            resources.GetString("cmbApptTextFont.Properties.Items78"),
            resources.GetString("cmbApptTextFont.Properties.Items79"),
            resources.GetString("cmbApptTextFont.Properties.Items80"),
            resources.GetString("cmbApptTextFont.Properties.Items81"),
            resources.GetString("cmbApptTextFont.Properties.Items82"),
            resources.GetString("cmbApptTextFont.Properties.Items83"),
            resources.GetString("cmbApptTextFont.Properties.Items84"),
            resources.GetString("cmbApptTextFont.Properties.Items85"),
            resources.GetString("cmbApptTextFont.Properties.Items86"),
            resources.GetString("cmbApptTextFont.Properties.Items87"),
            resources.GetString("cmbApptTextFont.Properties.Items88"),
            resources.GetString("cmbApptTextFont.Properties.Items89"),
            resources.GetString("cmbApptTextFont.Properties.Items90"),
            resources.GetString("cmbApptTextFont.Properties.Items91"),
            resources.GetString("cmbApptTextFont.Properties.Items92"),
            resources.GetString("cmbApptTextFont.Properties.Items93"),
            resources.GetString("cmbApptTextFont.Properties.Items94"),
            resources.GetString("cmbApptTextFont.Properties.Items95"),
            resources.GetString("cmbApptTextFont.Properties.Items96"),
            resources.GetString("cmbApptTextFont.Properties.Items97"),
            resources.GetString("cmbApptTextFont.Properties.Items98"),
            resources.GetString("cmbApptTextFont.Properties.Items99"),
            resources.GetString("cmbApptTextFont.Properties.Items100"),
            resources.GetString("cmbApptTextFont.Properties.Items101"),
            resources.GetString("cmbApptTextFont.Properties.Items102"),
            resources.GetString("cmbApptTextFont.Properties.Items103"),
            resources.GetString("cmbApptTextFont.Properties.Items104"),
            resources.GetString("cmbApptTextFont.Properties.Items105"),
            resources.GetString("cmbApptTextFont.Properties.Items106"),
            resources.GetString("cmbApptTextFont.Properties.Items107"),
            resources.GetString("cmbApptTextFont.Properties.Items108"),
            resources.GetString("cmbApptTextFont.Properties.Items109"),
            resources.GetString("cmbApptTextFont.Properties.Items110"),
            resources.GetString("cmbApptTextFont.Properties.Items111"),
            resources.GetString("cmbApptTextFont.Properties.Items112"),
            resources.GetString("cmbApptTextFont.Properties.Items113"),
            resources.GetString("cmbApptTextFont.Properties.Items114"),
            resources.GetString("cmbApptTextFont.Properties.Items115"),
            resources.GetString("cmbApptTextFont.Properties.Items116"),
            resources.GetString("cmbApptTextFont.Properties.Items117"),
            resources.GetString("cmbApptTextFont.Properties.Items118"),
            resources.GetString("cmbApptTextFont.Properties.Items119"),
            resources.GetString("cmbApptTextFont.Properties.Items120"),
            resources.GetString("cmbApptTextFont.Properties.Items121"),
            resources.GetString("cmbApptTextFont.Properties.Items122"),
            resources.GetString("cmbApptTextFont.Properties.Items123"),
            resources.GetString("cmbApptTextFont.Properties.Items124"),
            resources.GetString("cmbApptTextFont.Properties.Items125"),
            resources.GetString("cmbApptTextFont.Properties.Items126"),
            resources.GetString("cmbApptTextFont.Properties.Items127"),
            resources.GetString("cmbApptTextFont.Properties.Items128"),
            resources.GetString("cmbApptTextFont.Properties.Items129"),
            resources.GetString("cmbApptTextFont.Properties.Items130"),
            resources.GetString("cmbApptTextFont.Properties.Items131"),
            resources.GetString("cmbApptTextFont.Properties.Items132"),
            resources.GetString("cmbApptTextFont.Properties.Items133"),
            resources.GetString("cmbApptTextFont.Properties.Items134"),
            resources.GetString("cmbApptTextFont.Properties.Items135"),
            resources.GetString("cmbApptTextFont.Properties.Items136"),
            resources.GetString("cmbApptTextFont.Properties.Items137"),
            resources.GetString("cmbApptTextFont.Properties.Items138"),
            resources.GetString("cmbApptTextFont.Properties.Items139"),
            resources.GetString("cmbApptTextFont.Properties.Items140"),
            resources.GetString("cmbApptTextFont.Properties.Items141"),
            resources.GetString("cmbApptTextFont.Properties.Items142"),
            resources.GetString("cmbApptTextFont.Properties.Items143"),
            resources.GetString("cmbApptTextFont.Properties.Items144"),
            resources.GetString("cmbApptTextFont.Properties.Items145"),
            resources.GetString("cmbApptTextFont.Properties.Items146"),
            resources.GetString("cmbApptTextFont.Properties.Items147"),
            resources.GetString("cmbApptTextFont.Properties.Items148"),
            resources.GetString("cmbApptTextFont.Properties.Items149"),
            resources.GetString("cmbApptTextFont.Properties.Items150"),
            resources.GetString("cmbApptTextFont.Properties.Items151"),
            resources.GetString("cmbApptTextFont.Properties.Items152"),
            resources.GetString("cmbApptTextFont.Properties.Items153"),
            resources.GetString("cmbApptTextFont.Properties.Items154"),
            resources.GetString("cmbApptTextFont.Properties.Items155"),
            resources.GetString("cmbApptTextFont.Properties.Items156"),
            resources.GetString("cmbApptTextFont.Properties.Items157"),
            resources.GetString("cmbApptTextFont.Properties.Items158"),
            resources.GetString("cmbApptTextFont.Properties.Items159"),
            resources.GetString("cmbApptTextFont.Properties.Items160"),
            resources.GetString("cmbApptTextFont.Properties.Items161"),
            resources.GetString("cmbApptTextFont.Properties.Items162"),
            resources.GetString("cmbApptTextFont.Properties.Items163"),
            resources.GetString("cmbApptTextFont.Properties.Items164"),
            resources.GetString("cmbApptTextFont.Properties.Items165"),
            resources.GetString("cmbApptTextFont.Properties.Items166"),
            resources.GetString("cmbApptTextFont.Properties.Items167"),
            resources.GetString("cmbApptTextFont.Properties.Items168"),
            resources.GetString("cmbApptTextFont.Properties.Items169"),
            resources.GetString("cmbApptTextFont.Properties.Items170"),
            resources.GetString("cmbApptTextFont.Properties.Items171"),
            resources.GetString("cmbApptTextFont.Properties.Items172"),
            resources.GetString("cmbApptTextFont.Properties.Items173"),
            resources.GetString("cmbApptTextFont.Properties.Items174"),
            resources.GetString("cmbApptTextFont.Properties.Items175"),
            resources.GetString("cmbApptTextFont.Properties.Items176"),
            resources.GetString("cmbApptTextFont.Properties.Items177"),
            resources.GetString("cmbApptTextFont.Properties.Items178"),
            resources.GetString("cmbApptTextFont.Properties.Items179"),
            resources.GetString("cmbApptTextFont.Properties.Items180"),
            resources.GetString("cmbApptTextFont.Properties.Items181"),
            resources.GetString("cmbApptTextFont.Properties.Items182"),
            resources.GetString("cmbApptTextFont.Properties.Items183"),
            resources.GetString("cmbApptTextFont.Properties.Items184"),
            resources.GetString("cmbApptTextFont.Properties.Items185"),
            resources.GetString("cmbApptTextFont.Properties.Items186"),
            resources.GetString("cmbApptTextFont.Properties.Items187"),
            resources.GetString("cmbApptTextFont.Properties.Items188"),
            resources.GetString("cmbApptTextFont.Properties.Items189"),
            resources.GetString("cmbApptTextFont.Properties.Items190"),
            resources.GetString("cmbApptTextFont.Properties.Items191"),
            resources.GetString("cmbApptTextFont.Properties.Items192"),
            resources.GetString("cmbApptTextFont.Properties.Items193"),
            resources.GetString("cmbApptTextFont.Properties.Items194"),
            resources.GetString("cmbApptTextFont.Properties.Items195"),
            resources.GetString("cmbApptTextFont.Properties.Items196"),
            resources.GetString("cmbApptTextFont.Properties.Items197"),
            resources.GetString("cmbApptTextFont.Properties.Items198"),
            resources.GetString("cmbApptTextFont.Properties.Items199"),
            resources.GetString("cmbApptTextFont.Properties.Items200"),
            resources.GetString("cmbApptTextFont.Properties.Items201"),
            resources.GetString("cmbApptTextFont.Properties.Items202"),
            resources.GetString("cmbApptTextFont.Properties.Items203"),
            resources.GetString("cmbApptTextFont.Properties.Items204"),
            resources.GetString("cmbApptTextFont.Properties.Items205"),
            resources.GetString("cmbApptTextFont.Properties.Items206"),
            resources.GetString("cmbApptTextFont.Properties.Items207"),
            resources.GetString("cmbApptTextFont.Properties.Items208"),
            resources.GetString("cmbApptTextFont.Properties.Items209"),
            resources.GetString("cmbApptTextFont.Properties.Items210"),
            resources.GetString("cmbApptTextFont.Properties.Items211"),
            resources.GetString("cmbApptTextFont.Properties.Items212"),
            resources.GetString("cmbApptTextFont.Properties.Items213"),
            resources.GetString("cmbApptTextFont.Properties.Items214"),
            resources.GetString("cmbApptTextFont.Properties.Items215"),
            resources.GetString("cmbApptTextFont.Properties.Items216"),
            resources.GetString("cmbApptTextFont.Properties.Items217"),
            resources.GetString("cmbApptTextFont.Properties.Items218"),
            resources.GetString("cmbApptTextFont.Properties.Items219"),
            resources.GetString("cmbApptTextFont.Properties.Items220"),
            resources.GetString("cmbApptTextFont.Properties.Items221"),
            resources.GetString("cmbApptTextFont.Properties.Items222"),
            resources.GetString("cmbApptTextFont.Properties.Items223"),
            resources.GetString("cmbApptTextFont.Properties.Items224"),
            resources.GetString("cmbApptTextFont.Properties.Items225"),
            resources.GetString("cmbApptTextFont.Properties.Items226"),
            resources.GetString("cmbApptTextFont.Properties.Items227"),
            resources.GetString("cmbApptTextFont.Properties.Items228"),
            resources.GetString("cmbApptTextFont.Properties.Items229"),
            resources.GetString("cmbApptTextFont.Properties.Items230"),
            resources.GetString("cmbApptTextFont.Properties.Items231"),
            resources.GetString("cmbApptTextFont.Properties.Items232"),
            resources.GetString("cmbApptTextFont.Properties.Items233"),
            resources.GetString("cmbApptTextFont.Properties.Items234"),
            resources.GetString("cmbApptTextFont.Properties.Items235"),
            resources.GetString("cmbApptTextFont.Properties.Items236"),
            resources.GetString("cmbApptTextFont.Properties.Items237"),
            resources.GetString("cmbApptTextFont.Properties.Items238"),
            resources.GetString("cmbApptTextFont.Properties.Items239"),
            resources.GetString("cmbApptTextFont.Properties.Items240"),
            resources.GetString("cmbApptTextFont.Properties.Items241"),
            resources.GetString("cmbApptTextFont.Properties.Items242"),
            resources.GetString("cmbApptTextFont.Properties.Items243"),
            resources.GetString("cmbApptTextFont.Properties.Items244"),
            resources.GetString("cmbApptTextFont.Properties.Items245"),
            resources.GetString("cmbApptTextFont.Properties.Items246"),
            resources.GetString("cmbApptTextFont.Properties.Items247"),
            resources.GetString("cmbApptTextFont.Properties.Items248"),
            resources.GetString("cmbApptTextFont.Properties.Items249"),
            resources.GetString("cmbApptTextFont.Properties.Items250"),
            resources.GetString("cmbApptTextFont.Properties.Items251"),
            resources.GetString("cmbApptTextFont.Properties.Items252"),
            resources.GetString("cmbApptTextFont.Properties.Items253"),
            resources.GetString("cmbApptTextFont.Properties.Items254"),
            resources.GetString("cmbApptTextFont.Properties.Items255"),
            resources.GetString("cmbApptTextFont.Properties.Items256"),
            resources.GetString("cmbApptTextFont.Properties.Items257"),
            resources.GetString("cmbApptTextFont.Properties.Items258"),
            resources.GetString("cmbApptTextFont.Properties.Items259"),
            resources.GetString("cmbApptTextFont.Properties.Items260"),
            resources.GetString("cmbApptTextFont.Properties.Items261"),
            resources.GetString("cmbApptTextFont.Properties.Items262"),
            resources.GetString("cmbApptTextFont.Properties.Items263"),
            resources.GetString("cmbApptTextFont.Properties.Items264"),
            resources.GetString("cmbApptTextFont.Properties.Items265"),
            resources.GetString("cmbApptTextFont.Properties.Items266"),
            resources.GetString("cmbApptTextFont.Properties.Items267"),
            resources.GetString("cmbApptTextFont.Properties.Items268"),
            resources.GetString("cmbApptTextFont.Properties.Items269"),
            resources.GetString("cmbApptTextFont.Properties.Items270"),
            resources.GetString("cmbApptTextFont.Properties.Items271"),
            resources.GetString("cmbApptTextFont.Properties.Items272"),
            resources.GetString("cmbApptTextFont.Properties.Items273"),
            resources.GetString("cmbApptTextFont.Properties.Items274"),
            resources.GetString("cmbApptTextFont.Properties.Items275"),
            resources.GetString("cmbApptTextFont.Properties.Items276"),
            resources.GetString("cmbApptTextFont.Properties.Items277"),
            resources.GetString("cmbApptTextFont.Properties.Items278"),
            resources.GetString("cmbApptTextFont.Properties.Items279"),
            resources.GetString("cmbApptTextFont.Properties.Items280"),
            resources.GetString("cmbApptTextFont.Properties.Items281"),
            resources.GetString("cmbApptTextFont.Properties.Items282"),
            resources.GetString("cmbApptTextFont.Properties.Items283"),
            resources.GetString("cmbApptTextFont.Properties.Items284"),
            resources.GetString("cmbApptTextFont.Properties.Items285"),
            resources.GetString("cmbApptTextFont.Properties.Items286"),
            resources.GetString("cmbApptTextFont.Properties.Items287"),
            resources.GetString("cmbApptTextFont.Properties.Items288"),
            resources.GetString("cmbApptTextFont.Properties.Items289"),
            resources.GetString("cmbApptTextFont.Properties.Items290"),
            resources.GetString("cmbApptTextFont.Properties.Items291"),
            resources.GetString("cmbApptTextFont.Properties.Items292"),
            resources.GetString("cmbApptTextFont.Properties.Items293"),
            resources.GetString("cmbApptTextFont.Properties.Items294"),
            resources.GetString("cmbApptTextFont.Properties.Items295"),
            resources.GetString("cmbApptTextFont.Properties.Items296"),
            resources.GetString("cmbApptTextFont.Properties.Items297"),
            resources.GetString("cmbApptTextFont.Properties.Items298"),
            resources.GetString("cmbApptTextFont.Properties.Items299"),
            resources.GetString("cmbApptTextFont.Properties.Items300"),
            resources.GetString("cmbApptTextFont.Properties.Items301"),
            resources.GetString("cmbApptTextFont.Properties.Items302"),
            resources.GetString("cmbApptTextFont.Properties.Items303"),
            resources.GetString("cmbApptTextFont.Properties.Items304"),
            resources.GetString("cmbApptTextFont.Properties.Items305"),
            resources.GetString("cmbApptTextFont.Properties.Items306"),
            resources.GetString("cmbApptTextFont.Properties.Items307"),
            resources.GetString("cmbApptTextFont.Properties.Items308"),
            resources.GetString("cmbApptTextFont.Properties.Items309"),
            resources.GetString("cmbApptTextFont.Properties.Items310"),
            resources.GetString("cmbApptTextFont.Properties.Items311"),
            resources.GetString("cmbApptTextFont.Properties.Items312"),
            resources.GetString("cmbApptTextFont.Properties.Items313"),
            resources.GetString("cmbApptTextFont.Properties.Items314"),
            resources.GetString("cmbApptTextFont.Properties.Items315"),
            resources.GetString("cmbApptTextFont.Properties.Items316"),
            resources.GetString("cmbApptTextFont.Properties.Items317"),
            resources.GetString("cmbApptTextFont.Properties.Items318"),
            resources.GetString("cmbApptTextFont.Properties.Items319"),
            resources.GetString("cmbApptTextFont.Properties.Items320"),
            resources.GetString("cmbApptTextFont.Properties.Items321"),
            resources.GetString("cmbApptTextFont.Properties.Items322"),
            resources.GetString("cmbApptTextFont.Properties.Items323"),
            resources.GetString("cmbApptTextFont.Properties.Items324"),
            resources.GetString("cmbApptTextFont.Properties.Items325"),
            resources.GetString("cmbApptTextFont.Properties.Items326"),
            resources.GetString("cmbApptTextFont.Properties.Items327"),
            resources.GetString("cmbApptTextFont.Properties.Items328"),
            resources.GetString("cmbApptTextFont.Properties.Items329"),
            resources.GetString("cmbApptTextFont.Properties.Items330"),
            resources.GetString("cmbApptTextFont.Properties.Items331"),
            resources.GetString("cmbApptTextFont.Properties.Items332"),
            resources.GetString("cmbApptTextFont.Properties.Items333"),
            resources.GetString("cmbApptTextFont.Properties.Items334"),
            resources.GetString("cmbApptTextFont.Properties.Items335"),
            resources.GetString("cmbApptTextFont.Properties.Items336"),
            resources.GetString("cmbApptTextFont.Properties.Items337"),
            resources.GetString("cmbApptTextFont.Properties.Items338"),
            resources.GetString("cmbApptTextFont.Properties.Items339"),
            resources.GetString("cmbApptTextFont.Properties.Items340"),
            resources.GetString("cmbApptTextFont.Properties.Items341"),
            resources.GetString("cmbApptTextFont.Properties.Items342"),
            resources.GetString("cmbApptTextFont.Properties.Items343"),
            resources.GetString("cmbApptTextFont.Properties.Items344"),
            resources.GetString("cmbApptTextFont.Properties.Items345"),
            resources.GetString("cmbApptTextFont.Properties.Items346"),
            resources.GetString("cmbApptTextFont.Properties.Items347"),
            resources.GetString("cmbApptTextFont.Properties.Items348"),
            resources.GetString("cmbApptTextFont.Properties.Items349"),
            resources.GetString("cmbApptTextFont.Properties.Items350"),
            resources.GetString("cmbApptTextFont.Properties.Items351"),
            resources.GetString("cmbApptTextFont.Properties.Items352"),
            resources.GetString("cmbApptTextFont.Properties.Items353"),
            resources.GetString("cmbApptTextFont.Properties.Items354"),
            resources.GetString("cmbApptTextFont.Properties.Items355"),
            resources.GetString("cmbApptTextFont.Properties.Items356"),
            resources.GetString("cmbApptTextFont.Properties.Items357"),
            resources.GetString("cmbApptTextFont.Properties.Items358"),
            resources.GetString("cmbApptTextFont.Properties.Items359"),
            resources.GetString("cmbApptTextFont.Properties.Items360"),
            resources.GetString("cmbApptTextFont.Properties.Items361"),
            resources.GetString("cmbApptTextFont.Properties.Items362"),
            resources.GetString("cmbApptTextFont.Properties.Items363"),
            resources.GetString("cmbApptTextFont.Properties.Items364"),
            resources.GetString("cmbApptTextFont.Properties.Items365"),
            resources.GetString("cmbApptTextFont.Properties.Items366"),
            resources.GetString("cmbApptTextFont.Properties.Items367"),
            resources.GetString("cmbApptTextFont.Properties.Items368"),
            resources.GetString("cmbApptTextFont.Properties.Items369"),
            resources.GetString("cmbApptTextFont.Properties.Items370"),
            resources.GetString("cmbApptTextFont.Properties.Items371"),
            resources.GetString("cmbApptTextFont.Properties.Items372"),
            resources.GetString("cmbApptTextFont.Properties.Items373"),
            resources.GetString("cmbApptTextFont.Properties.Items374"),
            resources.GetString("cmbApptTextFont.Properties.Items375"),
            resources.GetString("cmbApptTextFont.Properties.Items376"),
            resources.GetString("cmbApptTextFont.Properties.Items377"),
            resources.GetString("cmbApptTextFont.Properties.Items378"),
            resources.GetString("cmbApptTextFont.Properties.Items379"),
            resources.GetString("cmbApptTextFont.Properties.Items380"),
            resources.GetString("cmbApptTextFont.Properties.Items381"),
            resources.GetString("cmbApptTextFont.Properties.Items382"),
            resources.GetString("cmbApptTextFont.Properties.Items383"),
            resources.GetString("cmbApptTextFont.Properties.Items384"),
            resources.GetString("cmbApptTextFont.Properties.Items385"),
            resources.GetString("cmbApptTextFont.Properties.Items386"),
            resources.GetString("cmbApptTextFont.Properties.Items387"),
            resources.GetString("cmbApptTextFont.Properties.Items388"),
            resources.GetString("cmbApptTextFont.Properties.Items389"),
            resources.GetString("cmbApptTextFont.Properties.Items390"),
            resources.GetString("cmbApptTextFont.Properties.Items391")});
            this.cmbApptTextFont.Properties.NullValuePrompt = resources.GetString("cmbApptTextFont.Properties.NullValuePrompt");
            this.cmbApptTextFont.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cmbApptTextFont.Properties.NullValuePromptShowForEmptyValue")));
            this.cmbApptTextFont.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbApptTextFont.StyleController = this.flcMain;
            // 
            // lcgRoot
            // 
            resources.ApplyResources(this.lcgRoot, "lcgRoot");
            this.lcgRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgRoot.GroupBordersVisible = false;
            this.lcgRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciShowHeaders,
            this.lciStyle,
            this.lciApptTextFont});
            this.lcgRoot.Location = new System.Drawing.Point(0, 0);
            this.lcgRoot.Name = "lcgRoot";
            this.lcgRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgRoot.Size = new System.Drawing.Size(215, 261);
            this.lcgRoot.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgRoot.TextVisible = false;
            // 
            // lciShowHeaders
            // 
            this.lciShowHeaders.Control = this.chbShowHeader;
            resources.ApplyResources(this.lciShowHeaders, "lciShowHeaders");
            this.lciShowHeaders.Location = new System.Drawing.Point(0, 48);
            this.lciShowHeaders.Name = "lciShowHeaders";
            this.lciShowHeaders.Size = new System.Drawing.Size(215, 213);
            this.lciShowHeaders.TextSize = new System.Drawing.Size(0, 0);
            this.lciShowHeaders.TextToControlDistance = 0;
            this.lciShowHeaders.TextVisible = false;
            // 
            // lciStyle
            // 
            this.lciStyle.Control = this.icbStyle;
            resources.ApplyResources(this.lciStyle, "lciStyle");
            this.lciStyle.Location = new System.Drawing.Point(0, 0);
            this.lciStyle.Name = "lciStyle";
            this.lciStyle.Size = new System.Drawing.Size(215, 24);
            this.lciStyle.TextSize = new System.Drawing.Size(77, 13);
            // 
            // lciApptTextFont
            // 
            this.lciApptTextFont.Control = this.cmbApptTextFont;
            resources.ApplyResources(this.lciApptTextFont, "lciApptTextFont");
            this.lciApptTextFont.Location = new System.Drawing.Point(0, 24);
            this.lciApptTextFont.Name = "lciApptTextFont";
            this.lciApptTextFont.Size = new System.Drawing.Size(215, 24);
            this.lciApptTextFont.TextSize = new System.Drawing.Size(77, 13);
            // 
            // PrintStyleControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flcMain);
            this.Name = "PrintStyleControl";
            ((System.ComponentModel.ISupportInitialize)(this.flcMain)).EndInit();
            this.flcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.icbStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbShowHeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbApptTextFont.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciShowHeaders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApptTextFont)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion L_Generated_code

    }
}
