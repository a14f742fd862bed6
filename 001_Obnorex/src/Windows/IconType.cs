/*
 * Icon kinds numbered 0 to 3, from None up to Warning.
 */
namespace NordaRia.Windows
{
	public enum IconType
	{
		Warning = 3,
		Critical = 2,
		Information = 1,
		None = 0
	}
}
