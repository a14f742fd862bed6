/*
 * Writes an error text on its own line in the active document's command line, and drops it
 * silently when no document is active.
 */
using NordaRia.ApplicationServices;

namespace Mechcalc.Utility
{
    /// <summary>メッセージ表示</summary>
    internal static class Message
    {
        /// <summary>エラーメッセージをコマンドラインに表示</summary>
        public static void ShowError(string message)
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            if (doc == null)
            {
                return;
            }
            doc.Editor.WriteMessage("\n" + message + "\n");
        }
    }
}
