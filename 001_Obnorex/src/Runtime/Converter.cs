/*
 * Converts distances and angles between doubles and strings using the current unit formats. Each
 * one-argument overload forwards to a fuller overload with DistanceUnitFormat.Current or
 * AngularUnitFormat.Current. The overloads that produce strings also pass -1 as the third
 * argument.
 */
using System;
using NordaRia.DatabaseServices;
namespace NordaRia.Runtime
{
    public sealed partial class Converter
    {
        /// <summary>
        /// The private constructor stops instances from being created, so the class is used only
        /// through its static methods.
        /// </summary>
        private Converter()
        {
        }
        public static string DistanceToString(double value)
        {
            return DistanceToString(value, DistanceUnitFormat.Current, -1);
        }
        public static double StringToDistance(string value)
        {
            return StringToDistance(value, DistanceUnitFormat.Current);
        }
        public static string AngleToString(double value)
        {
            return AngleToString(value, AngularUnitFormat.Current, -1);
        }
        public static double StringToAngle(string value)
        {
            return StringToAngle(value, AngularUnitFormat.Current);
        }
        /// <summary>
        /// Mirrors AngleToString but forwards to the RawAngle overload, still with the current
        /// angular format and -1.
        /// </summary>
        public static string RawAngleToString(double value)
        {
            return RawAngleToString(value, AngularUnitFormat.Current, -1);
        }
        public static double StringToRawAngle(string value)
        {
            return StringToRawAngle(value, AngularUnitFormat.Current);
        }
    }
}
