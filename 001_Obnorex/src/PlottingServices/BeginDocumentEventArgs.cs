using System;

namespace NordaRia.PlottingServices
{
	/// <summary>Contains data specific to the BeginDocument event.</summary>
	public class BeginDocumentEventArgs : EventArgs
    {
        /// <summary>
        /// No member changes these fields, so the arguments are read-only after construction.
        /// </summary>
        PlotInfo       m_pPlotInfo;
        string         m_docName;
        int            m_nCopies;
        bool           m_bPlotToFile;
        string         m_fileName;

        /// <summary>
        /// Values are stored exactly as given, without checks. Copies may be zero or negative, and
        /// fileName is kept even when plotToFile is false.
        /// </summary>
        public BeginDocumentEventArgs(PlotInfo plotInfo, string documentName, int copies, bool plotToFile, string fileName)
        {
            m_pPlotInfo = plotInfo;
            m_docName = documentName;
            m_nCopies = copies;
            m_bPlotToFile = plotToFile;
            m_fileName = fileName;
        }

        /// <summary>
        /// Gets the PlotInfo object.
        /// </summary>
        public PlotInfo PlotInfo
        {
            get
            {
                return m_pPlotInfo;
            }
        }

        /// <summary>
        /// Gets the name of the document being plotted.
        /// </summary>
        public string DocumentName
        {
            get
            {
                return m_docName;
            }
        }

        /// <summary>
        /// Gets the number of copies to plot.
        /// </summary>
        public int Copies
        {
            get
            {
                return m_nCopies;
            }
        }

        /// <summary>
        /// Gets whether the plot goes to a file.
        /// </summary>
        public bool PlotToFile
        {
            get
            {
                return m_bPlotToFile;
            }
        }

        /// <summary>
        /// Gets the name of the plot file.
        /// </summary>
        public string FileName
        {
            get
            {
                return m_fileName;
            }
        }
    }
}
