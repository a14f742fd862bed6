/*
 * Defines the start and end hooks that an extension application implements.
 */
namespace NordaRia.Runtime
{
	public interface IExtensionApplication
	{
		void Initialize();

		void Terminate();
	}
}
