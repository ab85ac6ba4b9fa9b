// Stand-in for the Windows Task Scheduler service on machines without it: plain managed classes
// in place of the COM objects, keeping each registered task as an XML file in a folder.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TaskScheduler
{
    /// <summary>
    /// The Task Scheduler object; Connect opens the tasks folder, named by TASKSCHEDULER_TASKS,
    /// else "Tasks" under the system temp folder.
    /// </summary>
    public class TaskSchedulerClass : TaskScheduler
    {
        private string tasksFolder;

        public void Connect(object serverName, object user, object domain, object password)
        {
            tasksFolder = Environment.GetEnvironmentVariable("TASKSCHEDULER_TASKS")
                ?? Path.Combine(Path.GetTempPath(), "Tasks");
            Directory.CreateDirectory(tasksFolder);
        }

        public ITaskFolder GetFolder(string Path)
        {
            return new TaskFolder(tasksFolder);
        }

        public ITaskDefinition NewTask(uint flags)
        {
            return new TaskDefinition();
        }
    }

    /// <summary>
    /// The tasks folder; a task is the file named after it with ".xml" added.
    /// </summary>
    public class TaskFolder : ITaskFolder
    {
        private readonly string folder;

        public TaskFolder(string folder)
        {
            this.folder = folder;
        }

        public void DeleteTask(string Name, int flags)
        {
            string file = TaskFile(Name);
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("The task does not exist.", file);
            }
            File.Delete(file);
        }

        /// <summary>
        /// Writes every value of the definition, replacing the file of a task of the same name.
        /// </summary>
        public IRegisteredTask RegisterTaskDefinition(string Path, ITaskDefinition pDefinition, int flags, object UserId, object password, _TASK_LOGON_TYPE LogonType, object sddl)
        {
            ITaskSettings settings = pDefinition.Settings;
            new XElement("Task",
                new XElement("RegistrationInfo",
                    new XElement("Description", pDefinition.RegistrationInfo.Description),
                    new XElement("Author", pDefinition.RegistrationInfo.Author)),
                new XElement("Settings",
                    new XElement("AllowDemandStart", settings.AllowDemandStart),
                    new XElement("MultipleInstances", settings.MultipleInstances),
                    new XElement("StopIfGoingOnBatteries", settings.StopIfGoingOnBatteries),
                    new XElement("DisallowStartIfOnBatteries", settings.DisallowStartIfOnBatteries),
                    new XElement("AllowHardTerminate", settings.AllowHardTerminate),
                    new XElement("StartWhenAvailable", settings.StartWhenAvailable),
                    new XElement("RunOnlyIfNetworkAvailable", settings.RunOnlyIfNetworkAvailable),
                    new XElement("ExecutionTimeLimit", settings.ExecutionTimeLimit),
                    new XElement("Enabled", settings.Enabled),
                    new XElement("Priority", settings.Priority),
                    new XElement("Compatibility", settings.Compatibility),
                    new XElement("Hidden", settings.Hidden),
                    new XElement("IdleSettings",
                        new XElement("StopOnIdleEnd", settings.IdleSettings.StopOnIdleEnd),
                        new XElement("RestartOnIdle", settings.IdleSettings.RestartOnIdle)),
                    new XElement("RunOnlyIfIdle", settings.RunOnlyIfIdle)),
                new XElement("Triggers", pDefinition.Triggers.Cast<Trigger>().Select(t =>
                    new XElement("Trigger", new XElement("Type", t.Type), new XElement("Enabled", t.Enabled)))),
                new XElement("Actions", pDefinition.Actions.Cast<IExecAction>().Select(a =>
                    new XElement("Exec", new XElement("Path", a.Path), new XElement("Arguments", a.Arguments)))),
                new XElement("UserId", UserId),
                new XElement("LogonType", LogonType)).Save(TaskFile(Path));
            return new RegisteredTask();
        }

        private string TaskFile(string name)
        {
            return Path.Combine(folder, name + ".xml");
        }
    }

    public class RegisteredTask : IRegisteredTask
    {
    }
}
