/*
 * Handler signature taking the sender and a PreTranslateMessageEventArgs payload.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void PreTranslateMessageEventHandler(object sender, PreTranslateMessageEventArgs e);
}
