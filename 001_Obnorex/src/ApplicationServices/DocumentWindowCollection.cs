namespace NordaRia.ApplicationServices
{
    /// <summary>
    /// The collection of document windows. The host runs without windows, so it holds none.
    /// </summary>
    public sealed class DocumentWindowCollection
    {
        internal DocumentWindowCollection()
        {
        }
    }
}
