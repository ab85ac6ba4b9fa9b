using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

namespace Installer.Tests
{
    /// <summary>
    /// Runs Installer.exe under Mono's InstallUtil, as its users do, with Mono's registry and the
    /// Task Scheduler stand-in kept in temporary folders that the child process inherits.
    /// </summary>
    public class InstallerTests
    {
        /// <summary>
        /// InstallPath under this key becomes the folder part of the task's program path, as in
        /// "/opt/Trio/" giving "/opt/Trio/BriveriaSwitcherLoader.exe".
        /// </summary>
        private const string KeyPath = @"Software\BRIVERIA\Trio OS Switcher";
        private static readonly string Registry = Temp();
        /// <summary>
        /// InstallUtil runs in this folder, and Commit looks here for the program to start.
        /// </summary>
        private static readonly string Folder = Path.GetDirectoryName(typeof(Installer).Assembly.Location);
        private readonly string tasks = Temp();
        private readonly string work = Temp();

        public InstallerTests()
        {
            // These variables are set on this process before InstallUtil starts, so the child
            // inherits them.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry);
            Environment.SetEnvironmentVariable("TASKSCHEDULER_TASKS", tasks);
            using (RegistryKey key = LocalMachine().CreateSubKey(KeyPath))
            {
                key.SetValue("InstallPath", "/opt/Trio/");
            }
        }

        [Fact]
        public void InstallClosesTheProgramsAndRegistersTheLogonTask()
        {
            // Copies of sleep carry the programs' names so the test can see whether install ends
            // them; 60 seconds outlasts the install.
            Process loader = StartCopyOfSleep("BriveriaSwitcherLoader");
            Process main = StartCopyOfSleep("BriveriaSwitcher");

            InstallUtil();

            Assert.True(loader.HasExited);
            Assert.True(main.HasExited);
            XElement task = Task();
            Assert.Equal("/opt/Trio/BriveriaSwitcherLoader.exe", (string)task.Element("Actions").Element("Exec").Element("Path"));
            Assert.Equal("--boot", (string)task.Element("Actions").Element("Exec").Element("Arguments"));
            Assert.Equal("TASK_TRIGGER_LOGON", (string)task.Element("Triggers").Element("Trigger").Element("Type"));
            Assert.Equal("Users", (string)task.Element("UserId"));
            Assert.Equal("TASK_LOGON_GROUP", (string)task.Element("LogonType"));
            XElement settings = task.Element("Settings");
            // The stub writes bools through XElement as lowercase "false" and enums by their
            // names, which is why the test compares strings.
            Assert.Equal("10", (string)settings.Element("Priority"));
            Assert.Equal("PT0S", (string)settings.Element("ExecutionTimeLimit"));
            Assert.Equal("false", (string)settings.Element("AllowDemandStart"));
            Assert.Equal("TASK_COMPATIBILITY_V2_1", (string)settings.Element("Compatibility"));
        }

        [Fact]
        public void WithoutInstallPathTheTaskRunsTheBareLoaderName()
        {
            // With the key gone there is no InstallPath, so the task path is the bare file name.
            LocalMachine().DeleteSubKeyTree(KeyPath);

            InstallUtil();

            Assert.Equal("BriveriaSwitcherLoader.exe", (string)Task().Element("Actions").Element("Exec").Element("Path"));
        }

        [Fact]
        public void CommitStartsTheMainProgramBesideInstallerExe()
        {
            string marker = Path.Combine(work, "started");
            // The script records its working directory, so the assertion shows it was started with
            // Folder as its working directory. It is deleted afterwards because Folder is shared,
            // and later installs would start it too.
            string program = WriteScript(Path.Combine(Folder, "BriveriaSwitcher.exe"), "pwd > '" + marker + "'");
            try
            {
                InstallUtil();

                Assert.Equal(Folder, WaitForText(marker));
            }
            finally
            {
                File.Delete(program);
            }
        }

        [Fact]
        public void UninstallDeletesTheTaskAndToleratesAMissingOne()
        {
            InstallUtil();

            InstallUtil("/u");
            Assert.False(File.Exists(Path.Combine(tasks, "Trio OS Switcher.xml")));

            // The stub's DeleteTask throws when the file is missing, so this second uninstall
            // passes only if the installer copes with that without writing to standard error.
            InstallUtil("/u");
        }

        [Fact]
        public void RunExternalExeStartsTheProgramAndReportsOneThatCannotStart()
        {
            string marker = Path.Combine(work, "arguments");
            string program = WriteScript(Path.Combine(work, "program"), "echo \"$@\" > '" + marker + "'");

            // Any exception is accepted; what matters is that the script ran with the arguments
            // passed through.
            Assert.ThrowsAny<Exception>(() => new Installer().RunExternalExe(program, "--boot now"));
            Assert.Equal("--boot now", WaitForText(marker));

            string missing = Path.Combine(work, "missing.exe");
            Exception error = Assert.ThrowsAny<Exception>(() => new Installer().RunExternalExe(missing, "--boot"));
            // The message names the command as path, a space, then the arguments, followed by the
            // system's detail.
            Assert.StartsWith("OS error while executing '" + missing + " --boot': ", error.Message);
        }

        private static void InstallUtil(string option = "")
        {
            var start = new ProcessStartInfo("mono", "/usr/lib/mono/4.5/installutil.exe " + option + " Installer.exe");
            start.WorkingDirectory = Folder;
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            using (Process installUtil = Process.Start(start))
            {
                // InstallUtil reports a failed installer on standard error and still exits 0.
                Assert.Equal("", installUtil.StandardError.ReadToEnd());
                // Standard error is read to the end before waiting, so a child that fills the pipe
                // cannot block the wait.
                installUtil.WaitForExit();
                Assert.Equal(0, installUtil.ExitCode);
            }
        }

        private static RegistryKey LocalMachine()
        {
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
        }

        private XElement Task()
        {
            // The stub names the file after the task plus ".xml".
            return XElement.Load(Path.Combine(tasks, "Trio OS Switcher.xml"));
        }

        private Process StartCopyOfSleep(string name)
        {
            string program = Path.Combine(work, name);
            File.Copy("/bin/sleep", program);
            return Process.Start(program, "60");
        }

        private static string WriteScript(string path, string command)
        {
            File.WriteAllText(path, "#!/bin/sh\n" + command + "\n");
            Process.Start("chmod", "+x '" + path + "'").WaitForExit();
            return path;
        }

        private static string WaitForText(string path)
        {
            // Polls up to 100 times at 100 ms, about 10 seconds. If the file never appears,
            // ReadAllText throws and the test fails.
            for (int i = 0; i < 100 && !File.Exists(path); i++)
            {
                Thread.Sleep(100);
            }
            // The extra pause gives a writer that has just created the file time to finish writing
            // it.
            Thread.Sleep(100);
            return File.ReadAllText(path).Trim();
        }

        private static string Temp()
        {
            // Each call makes a new folder with a random name under the temp path; nothing here
            // removes it.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
