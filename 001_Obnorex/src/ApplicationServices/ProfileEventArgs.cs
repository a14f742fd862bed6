using System;
namespace NordaRia.ApplicationServices
{
    public sealed class ProfileEventArgs : EventArgs
    {
        private string m_profileName;
        internal ProfileEventArgs(string profileName)
        {
            m_profileName = profileName;
        }
        public string ProfileName
        {
            get
            {
                return m_profileName;
            }
        }
    }
}
