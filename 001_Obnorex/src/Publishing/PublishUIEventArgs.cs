using System;
namespace NordaRia.Publishing
{
    /// <summary>Contains data for the InitPublishOptionsDialog event.</summary>
    public sealed class PublishUIEventArgs : EventArgs
    {
        internal PublishUIEventArgs()
        {
        }
    }
}
