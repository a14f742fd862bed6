/*
 * Handler signature that receives a DocumentActivationChangedEventArgs when document activation
 * changes.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void DocumentActivationChangedEventHandler(object sender, DocumentActivationChangedEventArgs e);
}
