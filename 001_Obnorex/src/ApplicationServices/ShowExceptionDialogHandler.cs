/*
 * Delegate that receives an Exception to present and returns nothing.
 */
using System;

namespace NordaRia.ApplicationServices
{
	public delegate void ShowExceptionDialogHandler(Exception e);
}
