/*
 * Wraps a native DSD data object in a managed runtime object; construction rejects a null pointer,
 * and the base wrapper is disposed if that check throws.
 */
namespace NordaRia.PlottingServices
{
  public sealed class DsdData : NordaRia.Runtime.RXObject
  {
    /// <summary>
    /// Reinterprets the wrapped handle as the native type.
    /// </summary>
    internal unsafe GcPlDSDData* GetImpObj()
    {
      return (GcPlDSDData*)UnmanagedObject.ToPointer();
    }

    internal unsafe DsdData(System.IntPtr unmanagedPointer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
      bool success = false;
      try
      {
        if (unmanagedPointer.ToPointer() == null)
        {
          throw new System.ArgumentNullException();
        }
        success = true;
      }
      finally
      {
        if (!success)
        {
          base.Dispose(true);
        }
      }
    }
  }
}
