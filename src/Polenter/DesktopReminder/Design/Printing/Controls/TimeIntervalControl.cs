/*
 * Lets the user pick a start and an end time from two DevExpress image combo boxes that hold the
 * same list of slots. The Start and End properties store the values and raise StartChanged and
 * EndChanged; setting a property from code also pushes the value into its combo box. When the user
 * picks a value, the changing handlers keep start before end, then set the property while a
 * reference counter is held, so the setter does not write back into the editor that is already
 * changing. Slots and handlers are attached in OnLoad, and only outside design mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Scheduling2;
using ReferenceCounting;
using Slots;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

using T = Polenter.DesktopReminder.Design.Printing.Controls.TimeIntervalControl;
using Polenter.DesktopReminder.Design.Printing.Controls;

namespace Polenter.DesktopReminder.Design.Printing.Controls
{
    public class TimeIntervalControl : XtraUserControl {
        /// <summary>
        /// While held, the Start and End setters skip updating the combo boxes; the editor-changing
        /// handlers hold it.
        /// </summary>
        private readonly ReferenceCounter updateLock;
        private TimeSpan end;
        private TimeSpan start;
        private IContainer components;
        private LayoutControl layoutControl;
        private LayoutControlGroup layoutControlGroup1;
        private ImageComboBoxEdit cboEnd;
        private ImageComboBoxEdit cboStart;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;

        public TimeIntervalControl() {
            updateLock = new ReferenceCounter();
            InitializeComponent();
        }

        public TimeSpan Start {
            get { return start; }
            set {
                // An equal value returns early, so neither the editor update nor the change event
                // happens.
                if (start == value) return;
                start = value;
                if (!updateLock.IsHeld()) {
                    cboStart.EditValue = value;
                }
                OnStartChanged(EventArgs.Empty);
            }
        }

        public TimeSpan End {
            get {
                return end;
            }
            set {
                if (end == value) return;
                end = value;
                if (!updateLock.IsHeld()) {
                    cboEnd.EditValue = value;
                }
                OnEndChanged(EventArgs.Empty);
            }
        }

        public event EventHandler StartChanged;

        private void OnStartChanged(EventArgs e) {
            var h = StartChanged;
            if (h == null)	return;
            h(this, e);
        }

        public event EventHandler EndChanged;

        private void OnEndChanged(EventArgs e) {
            var h = EndChanged;
            if (h == null)	return;
            h(this, e);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            if (!DesignMode) {
                InitializeTimeComboBox();
                AddValidation();
            }
        }

        private void AddValidation() {
            cboStart.EditValueChanging += StartChangingHandler;
            cboEnd.EditValueChanging += EndChangingHandler;
        }

        private void EndChangingHandler(Object sender, ChangingEventArgs e) {
            var value = (TimeSpan)e.NewValue;
            // An end at or before Start becomes Start plus one hour, e.g. Start 9:00 and a picked
            // end of 8:30 gives 10:00. Rewriting e.NewValue makes the editor show the adjusted
            // value.
            if (value <= Start) {
                value = Start.Add(new TimeSpan(1, 0, 0));
                e.NewValue = value;
            }
            // The try/finally releases the lock even if an EndChanged handler throws, so later
            // code-driven updates still reach the combo box.
            updateLock.Acquire();
            try {
                End = value;
            } finally {
                updateLock.Release();
            }
        }

        private void StartChangingHandler(Object sender, ChangingEventArgs e) {
            var value = (TimeSpan)e.NewValue;
            // This mirrors the end check: a start at or after End becomes End minus one hour, e.g.
            // End 17:00 and a picked start of 17:00 gives 16:00.
            if (value >= End) {
                value = End.Add(new TimeSpan(-1, 0, 0));
                e.NewValue = value;
            }
            updateLock.Acquire();
            try {
                Start = value;
            } finally {
                updateLock.Release();
            }
        }

        private void InitializeTimeComboBox() {
            var provider = new SlotBuilder();
            // One slot array fills both combo boxes, so start and end offer the same choices.
            var times = provider.BuildSlots();
            AddTimesToComboBox(cboStart.Properties.Items, times);
            AddTimesToComboBox(cboEnd.Properties.Items, times);
        }

        private void AddTimesToComboBox(ImageComboBoxItemCollection colletion, TimeSlot[] times) {
            // BeginUpdate and EndUpdate bracket the adds so the item list is refreshed once, not
            // once per slot.
            colletion.BeginUpdate();
            foreach (var t in times) {
                colletion.Add(new ImageComboBoxItem(t.Text, t.GetOffset()));
            }
            colletion.EndUpdate();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(T));

            layoutControl = new LayoutControl();
            cboEnd = new ImageComboBoxEdit();
            cboStart = new ImageComboBoxEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            ((ISupportInitialize)(layoutControl)).BeginInit();
            layoutControl.SuspendLayout();
            ((ISupportInitialize)(cboEnd.Properties)).BeginInit();
            ((ISupportInitialize)(cboStart.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((ISupportInitialize)(layoutControlItem2)).BeginInit();
            SuspendLayout();
            // 
            // ucCalendarGroup1
            // 
            resources.ApplyResources(layoutControl, "uCalendarGroup1");
            layoutControl.Controls.Add(cboEnd);
            layoutControl.Controls.Add(cboStart);
            layoutControl.Name = "uCalendarGroup1";
            layoutControl.Root = layoutControlGroup1;
            // 
            // cboEnd
            // 
            resources.ApplyResources(cboEnd, "cboEnd");
            cboEnd.Name = "cboEnd";
            cboEnd.Properties.AccessibleDescription = resources.GetString("cboEnd.Properties.AccessibleDescription");
            cboEnd.Properties.AccessibleName = resources.GetString("cboEnd.Properties.AccessibleName");
            cboEnd.Properties.AutoHeight = (bool)resources.GetObject("cboEnd.Properties.AutoHeight");
            cboEnd.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject("cboEnd.Properties.Buttons"))});
            cboEnd.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("cboEnd.Properties.GlyphAlignment");
            cboEnd.Properties.NullValuePrompt = resources.GetString("cboEnd.Properties.NullValuePrompt");
            cboEnd.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("cboEnd.Properties.NullValuePromptShowForEmptyValue");
            cboEnd.StyleController = layoutControl;
            // 
            // cboStart
            // 
            resources.ApplyResources(cboStart, "cboStart");
            cboStart.Name = "cboStart";
            cboStart.Properties.AccessibleDescription = resources.GetString("cboStart.Properties.AccessibleDescription");
            cboStart.Properties.AccessibleName = resources.GetString("cboStart.Properties.AccessibleName");
            cboStart.Properties.AutoHeight = (bool)resources.GetObject("cboStart.Properties.AutoHeight");
            cboStart.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("cboStart.Properties.Buttons"))))});
            cboStart.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("cboStart.Properties.GlyphAlignment");
            cboStart.Properties.NullValuePrompt = resources.GetString("cboStart.Properties.NullValuePrompt");
            cboStart.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("cboStart.Properties.NullValuePromptShowForEmptyValue");
            cboStart.StyleController = layoutControl;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            layoutControlItem1,
            layoutControlItem2});
            layoutControlGroup1.Location = new Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new Size(150, 56);
            layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = cboStart;
            resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(150, 24);
            layoutControlItem1.TextSize = new Size(45, 13);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = cboEnd;
            resources.ApplyResources(layoutControlItem2, "layoutControlItem2");
            layoutControlItem2.Location = new Point(0, 24);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(150, 32);
            layoutControlItem2.TextSize = new Size(45, 13);
            // 
            // TimeIntervalControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl);
            Name = "TimeIntervalControl";
            ((ISupportInitialize)(layoutControl)).EndInit();
            layoutControl.ResumeLayout(false);
            ((ISupportInitialize)(cboEnd.Properties)).EndInit();
            ((ISupportInitialize)(cboStart.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(layoutControlItem1)).EndInit();
            ((ISupportInitialize)(layoutControlItem2)).EndInit();
            ResumeLayout(false);

        }
    }
}
