/*
 * Lets the user pick a sound profile mode from an image list, optionally limited by an end time,
 * inside a popup container supplied by the owner. Each time the popup opens, the current profile
 * is read from the injected controller and pushed into the widgets. Changing the list or the
 * checkbox rebuilds a profile from the widgets and redisplays it, so the dependent widgets stay
 * consistent. OK stores the built profile through the controller and closes the popup; Cancel only
 * closes it.
 */
using System;
using Ch = ch;
using Cs = SoundProfiles;
using Dt = DateProviders;
using D = ProfileModels;
using W = System.Windows.Forms;
using DevExpress.XtraLayout;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;
using Licensing4;
using Polenter.Services;
using DevExpress.XtraEditors.Repository;
namespace Polenter.DesktopReminder.Design.Sounds
{
    public partial class SoundProfilSelectorControl : XtraUserControl
    {
        private PopupControlContainer _popupBox;
        /// <summary>
        /// Assigned only by AppServices injection in OnLoad, so this and the date source stay null
        /// before load and in design mode.
        /// </summary>
        [Service]
        private Cs.SoundProfileController _controller;
        [Service]
        private Dt.IDateSource _dateSource;

        public SoundProfilSelectorControl()
        {
            InitializeComponent();
        }

        //Allows the Owning form or component to access the Popupbox
        public PopupControlContainer PopupContainer
        {
            get { return _popupBox; }
            // Unhooking the old container first stops a replaced popup from still refreshing this
            // control when it opens.
            set {
                if (_popupBox != null){
                    _popupBox.Popup -= new EventHandler(_popupBox_Popup);
                }
                _popupBox = value;
                if (_popupBox != null) {
                    _popupBox.Popup += new EventHandler(_popupBox_Popup);
                }
            }
        }
        void _popupBox_Popup(object sender, EventArgs e)
        {
            UpdateDisplay(_controller.GetProfile());
        }
        
        #region private

        /// <summary>
        /// The mode value is used directly as the list index. The checkbox is usable only for
        /// non-Normal modes and is ticked only when the profile has a finite end, DateTime.MaxValue
        /// meaning no end; with no end the time editor starts from the current time.
        /// </summary>
        private void UpdateDisplay(D.SoundProfile SP)
        {
            _imageListBox.SelectedIndex = (int)SP.GetMode();
            _preview.Enabled = SP.GetMode() != Ch.ProfileMode.Normal;
            _preview.Checked = _preview.Enabled && SP.GetValidUntil() != DateTime.MaxValue;
            _relativeTime.Enabled = _preview.Checked;
            if (SP.GetValidUntil() == DateTime.MaxValue)
            {
                _relativeTime.EditValue = _dateSource.GetCurrentTime(true);
            }
            else
            {
                _relativeTime.EditValue = SP.GetValidUntil();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Injection and event wiring are skipped in design mode, so the designer never reaches
            // services or handlers.
            if (!this.DesignMode){
                Polenter.Services.AppServices.Instance.InjectServices(this);
                RegisterEvents();
            }
        }

        private void RegisterEvents()
        {
            _relativeTime.ButtonClick += ButtonPressed;
            _preview.CheckedChanged += UpdateProfile;
            _imageListBox.SelectedIndexChanged += UpdateProfile;
            _imageListBox.KeyPress += new W.KeyPressEventHandler(_imageListBox_KeyPress);
            _imageListBox.DoubleClick += new EventHandler(_imageListBox_DoubleClick);
            _okButton.Click += new EventHandler(_okButton_Click);
            _cancelButton.Click += new EventHandler(_cancelButton_Click);
        }

        void _imageListBox_KeyPress(object sender, W.KeyPressEventArgs e)
        {
            // Char 13 is Enter; it acts like OK, and marking it handled keeps the list box from
            // processing it as well.
            if (e.KeyChar == (Char)13)
            {
                _okButton.PerformClick();
                e.Handled = true;
            }
        }
        
        void _imageListBox_DoubleClick(object sender, EventArgs e)
        {
            _okButton_Click(this, e);
        }

        void _cancelButton_Click(object sender, EventArgs e)
        {
            if (_popupBox != null)
                _popupBox.HidePopup();
        }

        void _okButton_Click(object sender, EventArgs e)
        {
            // The profile is stored only when the licence check passes, but the popup closes
            // either way.
            if (LicenseBase.Instance().IsLicensed())
            {
                D.SoundProfile SP;
                SP = getSelections();
                _controller.SetProfile(SP);
            }
            if (PopupContainer != null)
                PopupContainer.HidePopup();
        }

        /// <summary>
        /// An unticked checkbox yields an unlimited profile. Otherwise, a time earlier today is
        /// moved to tomorrow: at 14:00 today, an editor value of 09:30 today becomes 09:30
        /// tomorrow, so the end is never already past.
        /// </summary>
        private D.SoundProfile getSelections()
        {
            D.SoundProfile SP = new D.SoundProfile();
            DateTime TMT;
            DateTime CMT;
            SP.SetMode((Ch.ProfileMode)_imageListBox.SelectedIndex);
            if (!_preview.Checked)
            {
                SP.SetValidUntil(DateTime.MaxValue);
                return SP;
            }
            TMT = (DateTime)_relativeTime.EditValue;
            CMT = _dateSource.GetCurrentTime(true);
            if (TMT.Date == CMT.Date && TMT.TimeOfDay < CMT.TimeOfDay)
            {
                TMT = TMT.AddDays(1);
            }
            SP.SetValidUntil(TMT);

            return SP;
        }

        private void ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            String sTag;
            Int32 iValue;
            // A "__MAX__" tag resets the editor to the current time. A tag starting with "+" is
            // parsed as minutes, so "+15" adds fifteen minutes to the shown time. A null tag or
            // any other tag does nothing.
            sTag = ((String)e.Button.Tag);
            if (sTag == "__MAX__")
                _relativeTime.EditValue = _dateSource.GetCurrentTime(true);
            else if (sTag != null && sTag.StartsWith("+"))
            {
                iValue = Int32.Parse(sTag);
                _relativeTime.EditValue = _relativeTime.Time.AddMinutes(iValue);
            }
        }

        private void UpdateProfile(object sender, EventArgs e)
        {
            UpdateDisplay(getSelections());
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the image collection, so disposing it releases the
            // list images.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
