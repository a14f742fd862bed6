/*
 * Plugs into the host application: Initialize sets the logger, logs the assembly's file version
 * and hooks document lock-mode changes, and Terminate unhooks them. While hooked, a GmPowerEdit on
 * a point-picked entity whose extended data holds a region handle or constant-load line handle is
 * redirected. The handle is stored in a static field on the matching command class, that command
 * is queued, and GmPowerEdit is cancelled.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Mechcalc.Command;
using Mechcalc.Utility;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Runtime;

namespace Mechcalc
{
    public class ExtendApplication : IExtensionApplication
    {
        /// <summary>
        /// アプリケーション初期化
        /// </summary>
        public void Initialize()
        {
            // Set before any logging, so Initialize must run before Terminate or the event handler
            // use Logger.Log.
            Logger.Log = NullLogger.GetInstance();

            FileVersionInfo version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            Logger.Log.Info($"■■■　START 【Ver.{version.FileVersion}】　■■■");
            Logger.Log.Error($"■■■　START 【Ver.{version.FileVersion}】　■■■");

            // Paired with the removal in Terminate so the handler is not left attached after
            // unload.
            Application.DocumentManager.DocumentLockModeChanged += DocumentManagerOnDocumentLockModeChanged;
        }

        /// <summary>
        /// アプリケーション終了
        /// </summary>
        public void Terminate()
        {
            Application.DocumentManager.DocumentLockModeChanged -= DocumentManagerOnDocumentLockModeChanged;
            Logger.Log.Info("■■■　END　■■■");
        }

        /// <summary>
        /// ドキュメントのロック状態変更イベント
        /// </summary>
        private void DocumentManagerOnDocumentLockModeChanged(object sender, DocumentLockModeChangedEventArgs e)
        {
            try
            {
                // Only GmPowerEdit is intercepted, matched without regard to case; all other
                // commands pass through untouched.
                if (e.GlobalCommandName.Equals("GmPowerEdit", StringComparison.CurrentCultureIgnoreCase))
                {
                    using (var tran = e.Document.Database.TransactionManager.StartTransaction())
                    {
                        var ss = e.Document.Editor.SelectImplied().Value;

                        // Walks the implied selection from its last entry backwards, and the break
                        // stops at the first qualifying entity found that way.
                        for (int i = ss.Count - 1; i >= 0; i--)
                        {
                            // Entities gathered by window or crossing selection are ignored.
                            if (ss[i].SelectionMethod == SelectionMethod.PickPoint)
                            {
                                using (var ent = tran.GetObject(ss[i].ObjectId, OpenMode.ForRead))
                                {
                                    // 領域線
                                    var regHandle = XData.GetRegionHandle(ent);

                                    // Region handle is checked first, so an entity carrying both
                                    // kinds of data opens inertia.
                                    if (regHandle.HasValue)
                                    {
                                        // コマンドの前に領域線ハンドルを渡す
                                        CmdInertia.RegionHandle = regHandle;

                                        // Field is set before queuing because the command runs
                                        // later and reads it; the trailing space submits the
                                        // command, and Veto cancels GmPowerEdit.
                                        e.Document.SendStringToExecute("inertia ", true, false, false);
                                        e.Veto();
                                        break;
                                    }

                                    // 定荷重線
                                    var deflineHandle = XDataDefline.GetLineHandle(ent);

                                    if (deflineHandle.HasValue)
                                    {
                                        // コマンドの前に定荷重線ハンドルを渡す
                                        CmdDefline.LineHandle = deflineHandle;

                                        e.Document.SendStringToExecute("defline ", true, false, false);
                                        e.Veto();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are only logged, so GmPowerEdit then proceeds normally.
                Logger.Log.Error(ex);
            }
        }
    }
}
