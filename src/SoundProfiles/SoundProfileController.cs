/*
 * Keeps the current sound profile, saves it to application settings and swaps in a fresh profile
 * once its time has passed. A clock assigned through the Clock property drives the per-second
 * expiry check. LoadProfile rebuilds the stored profile and hands it to SetProfile, which is where
 * ProfileChanged is raised and the settings are saved.
 */
using System;
using ch;
using App.Events;
using Polenter.DesktopReminder.Properties;
using TimeEvents;
using Polenter.Services;
using ProfileModels;

namespace SoundProfiles
{
    internal class SoundProfileController
    {
        private SoundProfile profile;
        private ITimeNotifier clock;

        [Service]
        public ITimeNotifier Clock
        {
        	get
        	{
        		return this.clock;
        	}
        	set
        	{
        	    this.clock = value;
        	    if (this.clock != null)
        	    {
        	        this.clock.NewSecondHasCome += this.OnNewSecondHasCome;
        	    }
        	}
        }

        public event EventHandler ProfileChanged;

        private void OnProfileChanged(EventArgs c)
        {
            EventHandler val = this.ProfileChanged;
            if (val != null)
            {
                val(this, c);
            }
        }

        private void OnNewSecondHasCome(object c, TimeTickEventArgs e)
        {
            // Only a profile other than the default goes back to the default when its time is up.
            if (this.GetProfile().GetMode() != ProfileMode.Normal && this.GetProfile().GetValidUntil() < e.GetTime())
            {
                // Going through SetProfile rather than the field also raises ProfileChanged and
                // saves the reset profile to settings.
                this.SetProfile(new SoundProfile());
            }
        }

        public SoundProfile GetProfile()
        {
            // Created lazily so callers never get null; this path raises no ProfileChanged and
            // saves nothing.
            if (this.profile == null)
            {
                this.profile = new SoundProfile();
            }
            return this.profile;
        }

        public void SetProfile(SoundProfile c)
        {
            if (c == null)
            {
                c = new SoundProfile();
            }
            this.profile = c;
            this.OnProfileChanged(EventArgs.Empty);
            Settings.Default.SoundProfileMode = (uint)this.GetProfile().GetMode();
            Settings.Default.SoundProfileValidUntil = this.GetProfile().GetValidUntil();
            Settings.Default.Save();
        }

        public void LoadProfile()
        {
            SoundProfile loaded = new SoundProfile();
            uint soundProfileMode = Settings.Default.SoundProfileMode;
            // Stored values above 2 fall back to 0, so a saved 5 becomes mode 0, and only 0 to 2
            // reach the enum cast.
            if (soundProfileMode > 2u)
            {
                soundProfileMode = 0u;
            }
            loaded.SetMode((ProfileMode)soundProfileMode);
            loaded.SetValidUntil(Settings.Default.SoundProfileValidUntil);
            this.SetProfile(loaded);
        }
    }
}
