/*
 * Carries an options dialog's outcome: its status plus the DSD data and plot configuration,
 * read-only outside the assembly; a default instance has status None and null objects.
 */
using System.Windows.Forms;
namespace NordaRia.Publishing
{
  public struct OptionsDialogResult
  {
    internal DialogResult m_dlgRes;
    internal NordaRia.PlottingServices.DsdData m_dsdData;
    internal NordaRia.PlottingServices.PlotConfig m_plotConfig;

    public NordaRia.PlottingServices.PlotConfig PlotConfig
    {
      get
      {
        return m_plotConfig;
      }
    }
    public NordaRia.PlottingServices.DsdData DsdData
    {
      get
      {
        return m_dsdData;
      }
    }

    public DialogResult Status
    {
      get
      {
        return m_dlgRes;
      }
    }
  }
}
