/*
 * Holds a sound profile's mode and the time it lasts until; a new instance carries the enum's zero
 * mode and DateTime.MinValue.
 */
using System;
using ch;

namespace ProfileModels
{
    internal class SoundProfile
    {
        private ProfileMode mode;
        private DateTime validUntil;

        public ProfileMode GetMode()
        {
            return mode;
        }

        public void SetMode(ProfileMode newMode)
        {
            mode = newMode;
        }

        public DateTime GetValidUntil()
        {
            return validUntil;
        }

        public void SetValidUntil(DateTime val)
        {
            validUntil = val;
        }
    }
}
