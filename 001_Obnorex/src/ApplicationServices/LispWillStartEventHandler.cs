/*
 * Handler signature taking the sender and a LispWillStartEventArgs payload.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void LispWillStartEventHandler(object sender, LispWillStartEventArgs e);
}
