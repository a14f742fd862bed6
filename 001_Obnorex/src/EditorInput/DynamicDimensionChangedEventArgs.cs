using System;

namespace NordaRia.EditorInput
{
	public sealed class DynamicDimensionChangedEventArgs : EventArgs
	{
		internal DynamicDimensionChangedEventArgs()
		{
		}
	}
}
