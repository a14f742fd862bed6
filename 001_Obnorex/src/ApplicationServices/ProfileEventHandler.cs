/*
 * Handler signature for profile events, taking the sender and a ProfileEventArgs.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void ProfileEventHandler(object sender, ProfileEventArgs e);
}
