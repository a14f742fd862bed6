/*
 * Keeps a required DSD data object for 3D options; null is rejected at construction.
 */
namespace NordaRia.PlottingServices
{
  public class Dwf3dOptions
  {
    private DsdData m_dsdData;
    internal Dwf3dOptions(DsdData value)
    {
      if (value == null)
      {
        throw new System.ArgumentNullException();
      }
      m_dsdData = value;
    }
  }
}
