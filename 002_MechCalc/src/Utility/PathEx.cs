/*
 * Builds filesystem paths for the add-in: the running assembly's folder, block drawing files under
 * a fixed public documents folder, and files under the CAD host's roaming root.
 */
using NordaRia.ApplicationServices;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;

namespace Mechcalc.Utility
{
    internal class PathEx
    {
        #region Method
        public static string BaseDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public static string BlockPath(string blockFile)
        {
            // Appends .dwg itself, so callers pass the block name without an extension.
            return Path.Combine(@"C:\Users\Public\Documents\IJCAD\calculation\dwg", blockFile + ".dwg");
        }

        public static string UserPath(string filePath)
        {
            return Path.Combine(Application.GetSystemVariable("ROAMABLEROOTPREFIX").ToString(), filePath);
        }
        #endregion
    }
}
