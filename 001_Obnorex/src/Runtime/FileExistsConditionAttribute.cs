/*
 * An attribute that tags a method with a file name. It may be applied several times to one method
 * and is not inherited by overrides.
 */
using System;
namespace NordaRia.Runtime
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public sealed class FileExistsConditionAttribute : Attribute
    {
        private string m_fileName;
        public FileExistsConditionAttribute(string fileName)
        {
            m_fileName = fileName;
        }
    }
}
