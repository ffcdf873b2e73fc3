/*
 * Shows a link's document one page bitmap at a time inside a scrolling panel, with a toolbar for
 * printing, paging, zoom and closing. The constructor wires up the toolbar and adds an options
 * view when the link's component is a calendar. It then starts building the document. Every
 * finished build, zoom change or page step goes through ShowPage, which clamps the page index,
 * updates the page label and swaps in a fresh bitmap from RenderPageImage. The form owns the
 * bitmap on display, disposing the previous one on each swap and the last one when the form is
 * disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraPrinting;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Printing;

namespace Polenter.DesktopReminder.Design.Printing
{
    /// <summary>
    /// Print preview of a link: shows its pages, pages through them, zooms and prints them. For a
    /// calendar, the options view of its current print style stands beside the pages; each change
    /// made there rebuilds the link's document, and the pages shown follow.
    /// </summary>
    public class PrintPreviewForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// AutoSize makes the box take the bitmap's size, so the panel's AutoScroll shows scroll
        /// bars when a zoomed page is larger than the view.
        /// </summary>
        private readonly PictureBox picture = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, BackColor = Color.White };
        private readonly Panel panel = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
        private readonly ToolStripLabel pageLabel = new ToolStripLabel();
        /// <summary>
        /// Zero-based index of the page on display; ShowPage keeps it within the document.
        /// </summary>
        private int page;
        /// <summary>
        /// Starts at 75%, matching the zoom box's initial selection of index 1.
        /// </summary>
        private float zoom = 0.75f;

        public PrintPreviewForm(PrintableComponentLink link)
        {
            Link = link;
            Text = "Print Preview";
            Width = 1100;
            Height = 760;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            var bar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            bar.Items.Add(new ToolStripButton("Print...", null, (s, e) => PrintDocument()));
            bar.Items.Add(new ToolStripSeparator());
            bar.Items.Add(new ToolStripButton("<", null, (s, e) => ShowPage(page - 1)) { ToolTipText = "Previous page" });
            bar.Items.Add(pageLabel);
            bar.Items.Add(new ToolStripButton(">", null, (s, e) => ShowPage(page + 1)) { ToolTipText = "Next page" });
            bar.Items.Add(new ToolStripSeparator());
            var zoomBox = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 70 };
            zoomBox.Items.AddRange(new object[] { "50%", "75%", "100%", "150%" });
            // The index is set before the handler is attached, so setting it causes no render
            // while the document is not yet built.
            zoomBox.SelectedIndex = 1;
            zoomBox.SelectedIndexChanged += (s, e) =>
            {
                // Turns the item text into a factor, e.g. "150%" becomes "150" and then 1.5; the
                // current page is then rendered again at that factor.
                zoom = float.Parse(((string)zoomBox.SelectedItem).TrimEnd('%')) / 100f;
                ShowPage(page);
            };
            bar.Items.Add(zoomBox);
            bar.Items.Add(new ToolStripButton("Close", null, (s, e) => Close()) { Alignment = ToolStripItemAlignment.Right });
            panel.Controls.Add(picture);
            picture.Location = new Point(20, 20);
            // The Fill panel is added first and the toolbar last. Docking lays out the last-added
            // control first, so the toolbar takes the top edge, the options view takes the right
            // side below it, and the panel fills the rest.
            Controls.Add(panel);
            Control optionsView = CreateOptionsView(link);
            if (optionsView != null)
            {
                optionsView.Dock = DockStyle.Right;
                optionsView.Width = 300;
                Controls.Add(optionsView);
            }
            Controls.Add(bar);
            // Subscribed before CreateDocument so the first page appears once the build ends.
            // Rebuilds started from the options view also land here and show the current page
            // again, clamped if the page count shrank.
            link.CreateDocumentFinished += (s, e) => ShowPage(page);
            link.CreateDocument();
        }

        public PrintableComponentLink Link { get; }

        /// <summary>
        /// The options view of the calendar's current print style (Weekly or Monthly); none for the
        /// other styles and for grid printouts.
        /// </summary>
        private static Control CreateOptionsView(PrintableComponentLink link)
        {
            var scheduler = link.Component as SchedulerControl;
            if (scheduler == null)
                return null;
            // The style is fetched before the switch; the cast in each case matches the style kind
            // that case selects.
            SchedulerPrintStyle style = scheduler.PrintStyles[scheduler.OptionsPrint.PrintStyle];
            switch (scheduler.OptionsPrint.PrintStyle)
            {
                case SchedulerPrintStyleKind.Weekly:
                    return new WeeklyPrintOptionsControl(link, scheduler, (WeeklyPrintStyle)style);
                case SchedulerPrintStyleKind.Monthly:
                    return new MonthlyPrintOptionsControl(link, scheduler, (MonthlyPrintStyle)style);
            }
            return null;
        }

        /// <summary>Shows the page with this index (clamped to the document).</summary>
        private void ShowPage(int index)
        {
            int count = Link.PageCount;
            // Clamps to 0..count-1. With 3 pages, index 5 gives 2 and index -1 gives 0. With no
            // pages, Math.Min gives -1 and Math.Max lifts it to 0.
            page = Math.Max(0, Math.Min(index, count - 1));
            pageLabel.Text = count == 0 ? "No pages" : "Page " + (page + 1) + " of " + count;
            var old = picture.Image;
            picture.Image = count == 0 ? null : RenderPageImage(page);
            // The old bitmap is disposed only after the box holds the new one, so the box never
            // paints a disposed image.
            if (old != null)
                old.Dispose();
        }

        /// <summary>A page of the link as a bitmap at the current zoom (1 = 100 pixels per inch).</summary>
        private Bitmap RenderPageImage(int index)
        {
            // Landscape swaps the page's width and height, so the bitmap comes out wider than
            // tall.
            Size ps = Link.Landscape ? new Size(Link.PageSize.Height, Link.PageSize.Width) : Link.PageSize;
            // Scales the page size by zoom, never below 1 pixel: an 850 by 1100 page at 0.75 gives
            // a 637 by 825 bitmap.
            var bmp = new Bitmap(Math.Max(1, (int)(ps.Width * zoom)), Math.Max(1, (int)(ps.Height * zoom)));
            bmp.SetResolution(100, 100);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // After this, drawing uses unscaled page units, and the transform maps them onto
                // the smaller or larger bitmap.
                g.ScaleTransform(zoom, zoom);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                // Renders into the page minus its margins: an 850-wide page with 100 left and
                // right margins gives a 650-wide area starting at x = 100.
                Link.RenderPage(index, g, new Rectangle(Link.Margins.Left, Link.Margins.Top, ps.Width - Link.Margins.Left - Link.Margins.Right, ps.Height - Link.Margins.Top - Link.Margins.Bottom));
            }
            return bmp;
        }

        private void PrintDocument()
        {
            try
            {
                // The dialog edits the link's own PrintDocument, so the chosen printer and
                // settings apply to the print that follows.
                using (var dlg = new PrintDialog { Document = Link.PrintDocument, UseEXDialog = true })
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        Link.PrintDocument.Print();
                }
            }
            catch (Exception ex)
            {
                // Any failure from the dialog or from printing is shown as a warning and goes no
                // further.
                MessageBox.Show(this, ex.Message, "Print", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The picture box does not dispose its image, so the last rendered bitmap is released
            // here.
            if (disposing && picture.Image != null)
                picture.Image.Dispose();
            base.Dispose(disposing);
        }
    }
}
