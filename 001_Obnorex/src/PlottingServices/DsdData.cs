namespace NordaRia.PlottingServices
{
  public sealed class DsdData : NordaRia.Runtime.RXObject
  {
    internal unsafe GcPlDSDData* GetImpObj()
    {
      System.IntPtr a = UnmanagedObject;
      return (GcPlDSDData*)a.ToPointer();
    }

    internal unsafe DsdData(System.IntPtr unmanagedPointer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
      bool flag = false;
      try
      {
        if ((void*)unmanagedPointer.ToPointer() == null)
        {
          throw new System.ArgumentNullException();
        }
        flag = true;
      }
      finally
      {
        if (!flag)
        {
          base.Dispose(true);
        }
      }
    }
  }
}
