// Stand-in for the CAD's attribute naming the native class a managed class wraps.
using System;

namespace NordaRia.Runtime
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed partial class WrapperAttribute : Attribute
    {
        public WrapperAttribute(string wrappedClass)
        {
        }
    }
}
