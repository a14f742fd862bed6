using System;
namespace NordaRia.ApplicationServices
{
    /// <summary>
    /// Gives access to the profile events of the host; the profile reactor glue calls the Fire* members.
    /// </summary>
    public sealed class UserConfigurationManager
    {
        public event ProfileEventHandler CurrentProfileChanging;
        public event ProfileEventHandler CurrentProfileChanged;
        public event ProfileEventHandler CurrentProfileResetting;
        public event ProfileEventHandler CurrentProfileReset;
        public event ProfileEventHandler CurrentProfileSaving;
        public event ProfileEventHandler CurrentProfileSaved;
        public event ProfileEventHandler ProfileResetting;
        public event ProfileEventHandler ProfileReset;
        public event ProfileEventHandler ProfileSaving;
        public event ProfileEventHandler ProfileSaved;

        private UserConfigurationManager()
        {
        }

        internal static UserConfigurationManager Create()
        {
            return new UserConfigurationManager();
        }

        internal void FireCurrentProfileChanging(ProfileEventArgs e)
        {
            if (CurrentProfileChanging != null)
                CurrentProfileChanging(this, e);
        }

        internal void FireCurrentProfileChanged(ProfileEventArgs e)
        {
            if (CurrentProfileChanged != null)
                CurrentProfileChanged(this, e);
        }

        internal void FireCurrentProfileResetting(ProfileEventArgs e)
        {
            if (CurrentProfileResetting != null)
                CurrentProfileResetting(this, e);
        }

        internal void FireCurrentProfileReset(ProfileEventArgs e)
        {
            if (CurrentProfileReset != null)
                CurrentProfileReset(this, e);
        }

        internal void FireCurrentProfileSaving(ProfileEventArgs e)
        {
            if (CurrentProfileSaving != null)
                CurrentProfileSaving(this, e);
        }

        internal void FireCurrentProfileSaved(ProfileEventArgs e)
        {
            if (CurrentProfileSaved != null)
                CurrentProfileSaved(this, e);
        }

        internal void FireProfileResetting(ProfileEventArgs e)
        {
            if (ProfileResetting != null)
                ProfileResetting(this, e);
        }

        internal void FireProfileReset(ProfileEventArgs e)
        {
            if (ProfileReset != null)
                ProfileReset(this, e);
        }

        internal void FireProfileSaving(ProfileEventArgs e)
        {
            if (ProfileSaving != null)
                ProfileSaving(this, e);
        }

        internal void FireProfileSaved(ProfileEventArgs e)
        {
            if (ProfileSaved != null)
                ProfileSaved(this, e);
        }
    }
}
