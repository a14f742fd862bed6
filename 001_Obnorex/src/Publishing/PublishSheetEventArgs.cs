/*
 * Carries per-sheet data for a publish event: rotation, paper unit, plot type, the plot logger,
 * the database and the layout being plotted, plus a native reactor-info pointer. The internal
 * constructor sets these once, and the public members only read them.
 */
using NordaRia.Runtime;
using System;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.PlottingServices;
namespace NordaRia.Publishing
{
    public class PublishSheetEventArgs : EventArgs
    {
        private NordaRia.DatabaseServices.PlotRotation m_plotrotation;
        private NordaRia.DatabaseServices.PlotPaperUnit m_plotpaperunit;
        private NordaRia.PlottingServices.PlotLogger m_plotlogger;
        private NordaRia.DatabaseServices.PlotType m_plottype;
        private NordaRia.DatabaseServices.Database m_database;
        private NordaRia.DatabaseServices.ObjectId m_plotlayoutid;
        private NordaRia.PlottingServices.DsdData m_dsddata;
        /// <summary>
        /// Native pointer stored with the managed values. No public member returns it.
        /// </summary>
        private IntPtr m_pDMMSheetReactorInfo;
        /// <summary>
        /// Leaves every field at its default, so getters such as Database and PlotLogger return
        /// null and PlotLayoutId returns a default ObjectId.
        /// </summary>
        internal PublishSheetEventArgs()
        {
        }
        /// <summary>
        /// Arguments arrive in the order pointer, rotation, paper unit, logger, plot type,
        /// database, layout id, which differs from the order of the getters below. Keep that in
        /// mind when matching call sites to fields.
        /// </summary>
        internal PublishSheetEventArgs(IntPtr dmmSheetReactorInfo, NordaRia.DatabaseServices.PlotRotation plotrotation, NordaRia.DatabaseServices.PlotPaperUnit plotpaperunit, NordaRia.PlottingServices.PlotLogger plotlogger, NordaRia.DatabaseServices.PlotType plottype, NordaRia.DatabaseServices.Database database, NordaRia.DatabaseServices.ObjectId plotlayoutid)
        {
            m_pDMMSheetReactorInfo = dmmSheetReactorInfo;
            m_plotrotation = plotrotation;
            m_plotpaperunit = plotpaperunit;
            m_plotlogger = plotlogger;
            m_plottype = plottype;
            m_database = database;
            m_plotlayoutid = plotlayoutid;
        }
        public NordaRia.DatabaseServices.PlotPaperUnit PlotPaperUnit
        {
            get
            {
                return m_plotpaperunit;
            }
        }
        public NordaRia.DatabaseServices.PlotRotation PlotRotation
        {
            get
            {
                return m_plotrotation;
            }
        }
        public NordaRia.DatabaseServices.PlotType PlotType
        {
            get
            {
                return m_plottype;
            }
        }
        /// <summary>
        /// Returns the ObjectId given at construction unchanged. It holds a default ObjectId after
        /// the parameterless constructor.
        /// </summary>
        public NordaRia.DatabaseServices.ObjectId PlotLayoutId
        {
            get
            {
                return m_plotlayoutid;
            }
        }
        public NordaRia.DatabaseServices.Database Database
        {
            get
            {
                return m_database;
            }
        }
        public NordaRia.PlottingServices.PlotLogger PlotLogger
        {
            get
            {
                return m_plotlogger;
            }
        }
    }
}
