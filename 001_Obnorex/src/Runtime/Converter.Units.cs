/*
 * Each formatting method has a native formatter fill a fixed stack buffer and reads it back as a
 * null-terminated string. Each parsing method pins the input and lets the native parser write the
 * double. Every native return code passes through Interop.CheckAds before the result is used.
 */
namespace NordaRia.Runtime
{
    // Conversions between values and the CAD's unit strings through its rtos/angtos/distof/angtof
    // (gcdbRToS, gcdbAngToS, gcdbDisToF, ...): "Current" and precision -1 mean LUNITS/LUPREC/AUNITS/AUPREC.
    // Angles are in radians.
    public sealed unsafe partial class Converter
    {
        public static string DistanceToString(double value, DistanceUnitFormat format, int precision)
        {
            // The 1024-char buffer lives on the stack for this call only. new string(buffer)
            // copies up to the first null, so the returned string stays valid afterwards.
            char* buffer = stackalloc char[1024];
            Interop.CheckAds(Module1.FormatDistance(value, (int)format, precision, (NativeArrays.ResultStringBuffer*)buffer));
            return new string(buffer);
        }

        public static double StringToDistance(string value, DistanceUnitFormat format)
        {
            double result;
            // fixed pins the string so its characters cannot move while the native parser reads
            // them.
            fixed (char* text = value)
                Interop.CheckAds(Module1.gcdbDisToF(text, (int)format, &result));
            // result is read only after CheckAds has accepted the parser's return code.
            return result;
        }

        public static string AngleToString(double value, AngularUnitFormat format, int precision)
        {
            char* buffer = stackalloc char[1024];
            Interop.CheckAds(Module1.FormatAngle(value, (int)format, precision, (NativeArrays.ResultStringBuffer*)buffer));
            return new string(buffer);
        }

        public static double StringToAngle(string value, AngularUnitFormat format)
        {
            double result;
            fixed (char* text = value)
                Interop.CheckAds(Module1.gcdbAngToF(text, (int)format, &result));
            return result;
        }

        public static string RawAngleToString(double value, AngularUnitFormat format, int precision)
        {
            char* buffer = stackalloc char[1024];
            Interop.CheckAds(Module1.FormatRawAngle(value, (int)format, precision, (NativeArrays.ResultStringBuffer*)buffer));
            return new string(buffer);
        }

        public static double StringToRawAngle(string value, AngularUnitFormat format)
        {
            double result;
            fixed (char* text = value)
                Interop.CheckAds(Module1.gcdbRawAngToF(text, (int)format, &result));
            return result;
        }
    }
}
