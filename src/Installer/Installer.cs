/*
 * Hooks into the .NET install pipeline to manage a logon-triggered scheduled task and the running
 * processes of a desktop program. At the start of both install and uninstall, one shared handler
 * kills the running loader and main processes by name. After install, a task is registered in the
 * scheduler's root folder; it runs the loader with --boot for members of the Users group when they
 * log on. After uninstall, that task is deleted by name, and after commit the main executable
 * beside the installer assembly is started. The loader's folder comes from an HKLM registry value
 * read through the 64-bit view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace Installer
{
    /// <summary>
    /// RunInstaller(true) lets installer tools such as InstallUtil, or a setup custom action, find
    /// this class and raise its events.
    /// </summary>
    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Created by InitializeComponent and released in Dispose; nothing is added to it in this
        /// class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Installer()
        {
            InitializeComponent();
            this.BeforeUninstall += MyInstaller_BeforeUninstall;
            // BeforeInstall reuses the uninstall handler, so running processes are also stopped at
            // the start of an install.
            this.BeforeInstall += MyInstaller_BeforeUninstall;
            this.AfterInstall += MyInstaller_AfterInstall;
            this.AfterUninstall += MyInstaller_AfterUninstall;
            this.Committed += MyInstaller_Committed;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
        /// <summary>
        /// Connects to the local scheduler as the current user, since Connect gets no arguments,
        /// and deletes the named task from the root folder. Returns true on success and false if
        /// the deletion throws, for example when no task of that name exists. A failure inside
        /// Connect is outside the try and propagates to the caller.
        /// </summary>
        private bool DeleteTask(string taskName)
        {
            TaskScheduler.ITaskService scm = new TaskScheduler.TaskScheduler();
            scm.Connect();

            string root = "\\";// 根文件夹
            try
            {
                TaskScheduler.ITaskFolder dir = scm.GetFolder(root);
                // The second argument is reserved and must be 0.
                dir.DeleteTask(taskName,0);
                return true;
            }
            catch (Exception e) {
            }
            return false;
        }
        /// <summary>
        /// Reads InstallPath from the switcher's key under HKLM\Software in the 64-bit registry
        /// view, so a 32-bit installer process still sees the 64-bit key. Returns null when the key
        /// is missing.
        /// </summary>
        static string BRIVERIASwitcherPath
        {
            get
            {
                using (RegistryKey reg = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                {

                    using (var key = reg.OpenSubKey(@"Software\BRIVERIA\Trio OS Switcher"))
                    {
                        if (key == null)
                        {
                            return null;
                        }
                        return (string)key.GetValue("InstallPath");
                    }
                }
            }
        }
        /// <summary>
        /// Builds a task definition with its settings, one logon trigger and one exec action, then
        /// registers it in the root folder. Returns true whenever registration doesn't throw; any
        /// exception propagates to the caller.
        /// </summary>
        private bool CreateTaskUnderRootFolder(string taskName)
        {
            TaskScheduler.ITaskService scm = new TaskScheduler.TaskScheduler();
            scm.Connect();


            // The flags argument of NewTask is reserved and must be 0.
            TaskScheduler.ITaskDefinition td = scm.NewTask(0);


            td.RegistrationInfo.Description = "Trio OS Switcher";
            td.RegistrationInfo.Author = "ObroDor Computer Inc.";

            td.Settings.Enabled = true;
            td.Settings.Hidden = false;
            // Value 3 of _TASK_COMPATIBILITY, the Task Scheduler 2.1 schema.
            td.Settings.Compatibility = TaskScheduler._TASK_COMPATIBILITY.TASK_COMPATIBILITY_V2_1;
            td.Settings.MultipleInstances = TaskScheduler._TASK_INSTANCES_POLICY.TASK_INSTANCES_PARALLEL;
            td.Settings.Priority = 10;
            td.Settings.StartWhenAvailable = true;
            td.Settings.StopIfGoingOnBatteries = false;
            td.Settings.IdleSettings.StopOnIdleEnd = false;
            td.Settings.IdleSettings.RestartOnIdle = false;
            td.Settings.RunOnlyIfIdle = false;
            td.Settings.RunOnlyIfNetworkAvailable = false;
            // With AllowDemandStart and AllowHardTerminate false, the task can't be started on
            // demand and can't be ended with TerminateProcess.
            td.Settings.AllowDemandStart = false;
            td.Settings.AllowHardTerminate = false;
            td.Settings.DisallowStartIfOnBatteries = false;
            // PT0S is a zero ISO 8601 duration, which the scheduler treats as no time limit, so
            // the loader is never stopped for running too long.
            td.Settings.ExecutionTimeLimit = "PT0S";
            // Add a logon trigger that starts the task.
            TaskScheduler.ITriggerCollection triggerCollection = td.Triggers;
            // A logon trigger with no user set fires when any user logs on.
            TaskScheduler.ITrigger trigger = triggerCollection.Create(TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_LOGON);
        
            trigger.Enabled = true;

                
            TaskScheduler.IActionCollection ac = td.Actions;
            TaskScheduler.IAction action = ac.Create(TaskScheduler._TASK_ACTION_TYPE.TASK_ACTION_EXEC);
            TaskScheduler.IExecAction ea = action as TaskScheduler.IExecAction;
            // The file name is appended directly, so InstallPath must end with a separator:
            // "C:\Apps\" gives "C:\Apps\BriveriaSwitcherLoader.exe". If the key is missing, the
            // null concatenates as empty and only the bare file name is stored.
            ea.Path = BRIVERIASwitcherPath+ @"BriveriaSwitcherLoader.exe";
            ea.Arguments = @"--boot";
            TaskScheduler.ITaskFolder dir = scm.GetFolder("\\");

            // TASK_CREATE_OR_UPDATE replaces a task of the same name, so reinstalling doesn't fail
            // on a duplicate. The Users group with TASK_LOGON_GROUP runs the task for whichever
            // group member logs on, with no password stored.
            dir.RegisterTaskDefinition(taskName, td, 
                (int)TaskScheduler._TASK_CREATION.TASK_CREATE_OR_UPDATE, "Users", null, 
                TaskScheduler._TASK_LOGON_TYPE.TASK_LOGON_GROUP, null);

            return true;
        }

        private void MyInstaller_AfterUninstall(Object sender, InstallEventArgs e)
        {
            var taskName = "Trio OS Switcher";
            // The result is ignored, so uninstalling with no task present still completes.
            DeleteTask(taskName);
        }
        private void MyInstaller_AfterInstall(Object sender, InstallEventArgs e)
        {
            var taskName = "Trio OS Switcher";
            CreateTaskUnderRootFolder(taskName);
        }
        /// <summary>
        /// Kills the loader first, then the main program, one process at a time, rechecking by name
        /// until none remain. Any exception, such as access denied, ends that loop silently.
        /// </summary>
        void MyInstaller_BeforeUninstall(Object sender, InstallEventArgs e)
        {
            try
            {
                var processName = "BriveriaSwitcherLoader";
                while (true)
                {
                    var processes = Process.GetProcessesByName(processName);
                    if (processes.Length <= 0)
                        break;
                    processes[0].Kill();
                    // Only the first match is killed per pass, and the pause lets it leave the
                    // process list before the name is queried again. Three running instances take
                    // about 1.5 s.
                    Thread.Sleep(500);
                }
            }
            catch (Exception)
            {
            }
            try
            {
                var processName = "BriveriaSwitcher";
                while (true)
                {
                    var processes = Process.GetProcessesByName(processName);
                    if (processes.Length <= 0)
                        break;
                    processes[0].Kill();
                    Thread.Sleep(500);
                }
            }
            catch (Exception)
            {
            }
        }

        void MyInstaller_Committing(Object sender, InstallEventArgs e)
        {
        }
        void MyInstaller_Committed(Object sender, InstallEventArgs e)
        {
            // Any exception, from changing the directory or from RunExternalExe, is swallowed by
            // the empty catch, so it doesn't fail the commit.
            try
            {
                var exe = "BriveriaSwitcher.exe";
                // Sets the process-wide current directory to the folder of this installer
                // assembly, so the bare file name above is looked up there.
                System.IO.Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                this.RunExternalExe(exe);
            }
            catch { }
        }

        /// <summary>
        /// Starts the file hidden, with no shell and with both output streams redirected; arguments
        /// are passed only when non-empty. A start failure is rethrown, wrapped with the command
        /// line. After a successful start the method still ends in a throw, so it never returns a
        /// value.
        /// </summary>
        public string RunExternalExe(string filename, string arguments = null)
        {
            var process = new Process();

            process.StartInfo.FileName = filename;
            if (!string.IsNullOrEmpty(arguments))
            {
                process.StartInfo.Arguments = arguments;
            }

            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // UseShellExecute must be false for the stream redirection below to be allowed.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardOutput = true;
            var stdOutput = new StringBuilder();
            process.OutputDataReceived += (sender, args) => stdOutput.Append(args.Data); // Use AppendLine rather than Append if you want to have a \r\n 

            try
            {
                process.Start();
            }
            catch (Exception e)
            {
                // Wraps the start error with the quoted command line, for example
                // 'BriveriaSwitcher.exe'.
                throw new Exception("OS error while executing " + Format(filename, arguments) + ": " + e.Message, e);
            }

            throw new Exception(process.ExitCode + "");
        }

        private string Format(string filename, string arguments)
        {
            // ("a.exe", "--boot") gives 'a.exe --boot'; null or empty arguments give 'a.exe'.
            return "'" + filename
                + ((string.IsNullOrEmpty(arguments)) ? string.Empty : " " + arguments)
                + "'";
        }

        /// <summary>
        /// The base call raises BeforeInstall and AfterInstall, so dropping it would skip the
        /// process shutdown and the task registration.
        /// </summary>
        public override void Install(IDictionary savedState)
        {
            base.Install(savedState);
      
        }

        /// <summary>
        /// The base call raises Committed, which starts the main program.
        /// </summary>
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
        }

        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }
    }
}
