/*
 * Writes and reads the extended data that ties a deflection line to its block, graph polylines,
 * marker entities and form settings, under the application names DEFLINE_GROUP, DEFLINE_FORM,
 * DEFLINE_VALUE and DEFLINE_LINE. Each static Append method adds one application's entries to a
 * ResultBuffer, with the group body coming from Handles.AppendGroup. Reading goes the other way:
 * GetGroup, GetForm and GetLineHandle pick values out by fixed position. Every index they use
 * therefore depends on the exact order and count of entries the matching Append method writes, and
 * changing one side means changing the other.
 */
using NordaRia.DatabaseServices;
using NordaRia.Runtime;
using Mechcalc.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mechcalc.Utility
{
    class XDataDefline
    {
        /// <summary>
        /// Collects the entity handles of one deflection line, either from a DrawDefline when
        /// writing or from stored extended data when reading.
        /// </summary>
        public class Handles
        {
            public Handle Block { get; set; }
            public Handle Line { get; set; }
            public List<Handle> PolylineItems { get; private set; }
            public List<Handle> BlockItems { get; private set; }
            public List<Handle> DonutItems { get; private set; }
            public DefLineData FormItems { get; private set; }
            public Handles()
            {
                PolylineItems = new List<Handle>();
                BlockItems = new List<Handle>();
                DonutItems = new List<Handle>();
            }
            public Handles(DrawDefline draw) : this()
            {
                Line = draw.LineId.Handle;
                Block = draw.BlockId.Handle;

                // The six graphs are taken in fixed order Mb, Mb1, Mb2, S, S1, S2. A null graph is
                // replaced by a new empty GraphIds, so every slot goes through the same call.
                var empty = new DrawDefline.GraphIds();
                var graphIds = new List<ObjectId>();
                graphIds.AddRange(draw.GraphMb != null ? draw.GraphMb.ToIdsExceptKyokuti() : empty.ToIdsExceptKyokuti());
                graphIds.AddRange(draw.GraphMb1 != null ? draw.GraphMb1.ToIdsExceptKyokuti() : empty.ToIdsExceptKyokuti());
                graphIds.AddRange(draw.GraphMb2 != null ? draw.GraphMb2.ToIdsExceptKyokuti() : empty.ToIdsExceptKyokuti());
                graphIds.AddRange(draw.GraphS != null ? draw.GraphS.ToIdsExceptKyokuti() : empty.ToIdsExceptKyokuti());
                graphIds.AddRange(draw.GraphS1 != null ? draw.GraphS1.ToIdsExceptKyokuti() : empty.ToIdsExceptKyokuti());
                graphIds.AddRange(draw.GraphS2 != null ? draw.GraphS2.ToIdsExceptKyokuti() : empty.ToIdsExceptKyokuti());
                PolylineItems.AddRange(graphIds.Select(a => a.Handle));
                // Entries whose ObjId is not valid are dropped before their handles are taken.
                BlockItems.AddRange(draw.SijiList.Where(a => a.ObjId.IsValid).Select(a => a.ObjId.Handle));

                // Kyokuti ids, which the polyline list leaves out, are stored separately as
                // DonutItems, again only from non-null graphs.
                var ids = new List<ObjectId>();
                if (draw.GraphMb != null) { ids.AddRange(draw.GraphMb.KyokutiIds); }
                if (draw.GraphMb1 != null) { ids.AddRange(draw.GraphMb1.KyokutiIds); }
                if (draw.GraphMb2 != null) { ids.AddRange(draw.GraphMb2.KyokutiIds); }
                if (draw.GraphS != null) { ids.AddRange(draw.GraphS.KyokutiIds); }
                if (draw.GraphS1 != null) { ids.AddRange(draw.GraphS1.KyokutiIds); }
                if (draw.GraphS2 != null) { ids.AddRange(draw.GraphS2.KyokutiIds); }
                DonutItems.AddRange(ids.Select(a => a.Handle));
            }
            #region 書込

            public void AppendGroup(ResultBuffer rb)
            {
                // Layout written: { Block Line polylines… } { BLOCK { blocks… } DONUT { donuts… }
                // }. GetGroup reads it back by position, so each brace and label here is counted
                // there.
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "{")); //"DEFLINE_GROUP"
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, Block));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, Line));
                PolylineItems.ForEach(a => rb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, a)));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "}"));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "{")); //"BLOCK"
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, "BLOCK"));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "{"));
                BlockItems.ForEach(a => rb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, a)));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "}"));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, "DONUT"));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "{"));
                DonutItems.ForEach(a => rb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, a)));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "}"));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "}"));
            }
            #endregion
            #region 読取
            /// <summary>
            /// Returns false when the object has no DEFLINE_GROUP data; otherwise it adds the
            /// stored handles to the existing lists without clearing them, so call it on a fresh
            /// Handles.
            /// </summary>
            public bool GetGroup(DBObject line)
            {
                using (var rb = line.GetXDataForApplication("DEFLINE_GROUP"))
                {
                    if (rb == null) { return false; }
                    var tvs = rb.AsArray();
                    // Index 0 is the application name written by AppendDeflineGroup and index 1
                    // the opening brace, so Block and Line sit at 2 and 3.
                    Block = (Handle)tvs[2].Value; //{ Block
                    Line = (Handle)tvs[3].Value;
                    int i = 4;
                    // Each loop stops at the first non-handle entry, the closing brace; with no
                    // polylines it stops at once at index 4.
                    for (; tvs[i].TypeCode == (int)DxfCode.ExtendedDataHandle; i++) { PolylineItems.Add((Handle)tvs[i].Value); }
                    // The skip counts match the layout: }, {, BLOCK and { come before the first
                    // block handle, then }, DONUT and { before the first donut handle.
                    i += 4; //} { BLOCK {
                    for (; tvs[i].TypeCode == (int)DxfCode.ExtendedDataHandle;i++) { BlockItems.Add((Handle)tvs[i].Value); }
                    i += 3; //} DONUT {
                    for (; tvs[i].TypeCode == (int)DxfCode.ExtendedDataHandle; i++) { DonutItems.Add((Handle)tvs[i].Value); }
                }
                return true;
            }
            /// <summary>
            /// FormItems is replaced before the lookup, so after a false return it holds a default
            /// DefLineData.
            /// </summary>
            public bool GetForm(DBObject line)
            {
                FormItems = new DefLineData();

                using (var rb = line.GetXDataForApplication("DEFLINE_FORM"))
                {
                    if (rb == null) { return false; }

                    var tvs = rb.AsArray();
                    // Indices follow AppendDeflineForm: 0 is the application name, 1 is {, 2 is
                    // BLOCK and 3 is {, so the six form values sit at 4 to 9. Skipping 4 from
                    // Title at 9 passes }, MATERIAL and { to reach the material name at 13.
                    int i = 4;
                    FormItems.IsDraw1 = Parse<bool>(tvs[i++].Value);
                    FormItems.IsDraw2 = Parse<bool>(tvs[i++].Value);
                    FormItems.IsDrawS = Parse<bool>(tvs[i++].Value);
                    FormItems.IsAutoSplit = Parse<bool>(tvs[i++].Value);
                    FormItems.SplitCount = Parse<int>(tvs[i++].Value);
                    FormItems.Title = tvs[i].Value.ToString();
                    i += 4;
                    FormItems.Material.MaterialName = tvs[i++].Value.ToString();
                    FormItems.Material.E = tvs[i++].Value.ToString();
                    FormItems.Material.Re = tvs[i].Value.ToString();
                } 
                return true;
            }
            /// <summary>
            /// Converts the stored string with the TypeDescriptor converter for T. A null, empty or
            /// unconvertible value gives default(T); for example "True" gives true, but "abc" read
            /// as int gives 0.
            /// </summary>
            private static T Parse<T>(object value)
            {
                try
                {
                    if (value == null) { return default(T); }
                    if (string.IsNullOrEmpty(value.ToString())) { return default(T); }
                    return (T)System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(value.ToString());
                }
                catch { return default(T); }
            }
            #endregion
        }
        /// <summary>
        /// The application name goes first and the group body after it, which is why GetGroup
        /// starts past index 0.
        /// </summary>
        public static void AppendDeflineGroup(ResultBuffer rb, Handles hds)
        {
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "DEFLINE_GROUP"));
            hds.AppendGroup(rb);
        }
        /// <summary>
        /// Only IsDraw1, IsDraw2, IsDrawS, IsAutoSplit, SplitCount, Title, MaterialName, E and Re
        /// are written. The booleans and the count are stored as their ToString text and turned
        /// back by Parse in GetForm at the same positions.
        /// </summary>
        public static void AppendDeflineForm(ResultBuffer rb, DefLineData data)
        {
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "DEFLINE_FORM"));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "{"));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, "BLOCK"));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "{"));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, data.IsDraw1.ToString()));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, data.IsDraw2.ToString()));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, data.IsDrawS.ToString()));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, data.IsAutoSplit.ToString()));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, data.SplitCount.ToString()));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, data.Title));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "}"));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, "MATERIAL"));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "{"));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, data.Material.MaterialName));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, data.Material.E));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, data.Material.Re));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "}"));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "}"));
        }
        /// <summary>
        /// Writes one fixed string inside braces under DEFLINE_VALUE; nothing in this class reads
        /// it back.
        /// </summary>
        public static void AppendDeflineValue(ResultBuffer rb)
        {
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "DEFLINE_VALUE"));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "{"));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, "2019.12.1.1"));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "}"));
        }
        /// <summary>
        /// Writes only two entries, the application name and the line's handle, which GetLineHandle
        /// reads at index 1.
        /// </summary>
        public static void AppendDeflineLine(ResultBuffer rb, ObjectId lineId)
        {
            //XDataの先頭にラインのID
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "DEFLINE_LINE"));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, lineId.Handle));
        }
        /// <summary>
        /// Returns null when the object has no DEFLINE_LINE data; otherwise it returns the handle
        /// at index 1, right after the application name.
        /// </summary>
        public static Handle? GetLineHandle(DBObject obj)
        {
            using (var rb = obj.GetXDataForApplication("DEFLINE_LINE"))
            {
                if (rb == null) { return null; }
                return (Handle)rb.AsArray()[1].Value;
            }
        }
    }
}
