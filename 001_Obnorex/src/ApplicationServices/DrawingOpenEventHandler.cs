/*
 * Handler signature for drawing-open events, taking the sender and a DrawingOpenEventArgs.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void DrawingOpenEventHandler(object sender, DrawingOpenEventArgs e);
}
