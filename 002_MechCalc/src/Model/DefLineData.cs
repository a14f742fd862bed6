/*
 * Holds the drawing options and material strings entered for a deflection line, plus a small X/Z
 * point record carrying an IsKyokuti flag.
 */
using System;

namespace Mechcalc.Model
{
    class DefLineData
    {
        public bool IsDraw1 { get; set; }
        public bool IsDraw2 { get; set; }
        public bool IsDrawMb { get; set; } //そのまま曲げ(分割しない)
        public bool IsDrawS { get; set; }
        public bool IsAutoSplit { get; set; }
        public int SplitCount { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Created in the constructor, so Material is never null on a new DefLineData.
        /// </summary>
        public MaterialData Material { get; set; }
        public DefLineData()
        {
            Material = new MaterialData();
        }
    }
    class MaterialData
    {
        public string MaterialName { get; set; }
        public string E { get; set; }
        public string Re { get; set; }
        public string Poisson { get; set; }
        public string Density { get; set; }
        /// <summary>
        /// Returns true only when MaterialName is non-empty and E and Re both parse as numbers
        /// above zero; for example "0", "-2" or "abc" fail. Poisson and Density are not checked.
        /// </summary>
        public bool IsValidate()
        {
            Func<string, bool> bValid = (value) =>
            {
                if (!double.TryParse(value, out var d)) { return false; }
                if (d <= 0) { return false; }
                return true;
            };
            if (string.IsNullOrEmpty(MaterialName)) { return false; }
            if (!bValid(E)) { return false; }
            if (!bValid(Re)) { return false; }
            return true;
        }
        /// <summary>
        /// Returns true only when all five material strings are null or empty; a single filled
        /// field makes it return false.
        /// </summary>
        public bool IsAllNull()
        {
            if (!string.IsNullOrEmpty(MaterialName)) { return false; }
            if (!string.IsNullOrEmpty(E)) { return false; }
            if (!string.IsNullOrEmpty(Re)) { return false; }
            if (!string.IsNullOrEmpty(Poisson)) { return false; }
            if (!string.IsNullOrEmpty(Density)) { return false; }
            return true;
        }
    }
    class MinMaxPoint
    {
        public double X { get; set; }
        public double Z { get; set; }
        public bool IsKyokuti { get; set; }
        public MinMaxPoint(double x, double z, bool isKyokuti = false)
        {
            X = x;
            Z = z;
            IsKyokuti = isKyokuti;
        }
    }
}
