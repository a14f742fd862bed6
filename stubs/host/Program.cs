// Stand-in for the CAD host program (the CAD itself cannot be had): it creates the application and its document
// through NordaRia, loads the plug-in assemblies named on its command line, creates their IExtensionApplication and
// calls Initialize, then reads commands from standard input (one answer a line, as the CAD's command line and script
// files do) and runs them, the plug-in's [CommandMethod] commands and its own few (HostCommands.cs), until the input
// ends; then it raises the quit events and calls Terminate.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NordaRia.ApplicationServices;
using NordaRia.Runtime;

namespace Host
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            Console.OutputEncoding = new System.Text.UTF8Encoding(false);
            Run(args, Console.In, Console.Out, Console.IsInputRedirected);
            return 0;
        }

        // ホストの一回の実行: 文書を作り、プラグインを読み込み、入力が終わるまでコマンドを実行する
        internal static unsafe Document Run(string[] plugins, TextReader input, TextWriter output, bool echo)
        {
            Module1.CommandInput = input;
            Module1.CommandOutput = output;
            Module1.EchoInput = echo;
            Module1.InitApplication(null);
            HostCommands.Register();
            Document doc = Application.DocumentManager.Add("Drawing1.dwg");

            var applications = new List<IExtensionApplication>();
            foreach (string path in plugins)
            {
                Assembly assembly = Assembly.LoadFrom(Path.GetFullPath(path));
                foreach (Type type in assembly.GetTypes().Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    var application = (IExtensionApplication)Activator.CreateInstance(type);
                    application.Initialize();
                    applications.Add(application);
                }
            }

            while (true)
            {
                Module1.NotifyInput(r => Module1.ReactorBeginQuiescentState((GcMgInputContextReactor*)r));
                Module1.NotifyApplication(r => Application.OnIdle());
                object token = Module1.ReadInput("コマンド: ");
                Module1.NotifyInput(r => Module1.ReactorEndQuiescentState((GcMgInputContextReactor*)r));
                if (token == null)
                    break;
                string name = Module1.Format(token).Trim();
                if (name == "" || name == "*Cancel*")
                    continue;
                try
                {
                    if (Module1.gcedRunCommand(name) != Module1.RTNORM)
                        Module1.gcutPrintf($"不明なコマンド \"{name}\"。" + Environment.NewLine);
                }
                catch (System.Exception ex)
                {
                    Module1.gcutPrintf($"エラー: {ex.Message}" + Environment.NewLine);
                }
                if (Module1.gcapCurDocument() != null)
                    Module1.gcedSSSetFirst(Module1.gcapCurDocument(), new List<KeyValuePair<NordaRia.DatabaseServices.ObjectId, NordaRia.Geometry.Point3d?>>());
            }

            // 入力の終わりは終了: 終了の通知の後で Terminate
            Module1.NotifyApplication(r => Module1.OnQuitWillStart((CApplicationReactorImpl*)r));
            Module1.NotifyApplication(r => Module1.OnBeginQuit((CApplicationReactorImpl*)r));
            foreach (IExtensionApplication application in applications)
                application.Terminate();
            Module1.UnloadApplication(null);
            return doc;
        }
    }
}
