// Stand-in for the Windows Task Scheduler service on machines without it: the parts of a task
// definition, held in memory until the folder writes them out.
using System;
using System.Collections;
using System.Collections.Generic;

namespace TaskScheduler
{
    /// <summary>
    /// Each setting except Enabled starts at false, zero or null in this stub, whereas a definition
    /// from the Task Scheduler service starts with AllowDemandStart true and Priority 7.
    /// </summary>
    public class TaskDefinition : ITaskDefinition
    {
        public IRegistrationInfo RegistrationInfo { get; set; } = new RegistrationInfo();
        public ITriggerCollection Triggers { get; set; } = new TriggerCollection();
        public ITaskSettings Settings { get; set; } = new TaskSettings();
        public IActionCollection Actions { get; set; } = new ActionCollection();
    }

    public class RegistrationInfo : IRegistrationInfo
    {
        public string Description { get; set; }
        public string Author { get; set; }
    }

    public class TaskSettings : ITaskSettings
    {
        public bool AllowDemandStart { get; set; }
        public _TASK_INSTANCES_POLICY MultipleInstances { get; set; }
        public bool StopIfGoingOnBatteries { get; set; }
        public bool DisallowStartIfOnBatteries { get; set; }
        public bool AllowHardTerminate { get; set; }
        public bool StartWhenAvailable { get; set; }
        public bool RunOnlyIfNetworkAvailable { get; set; }
        public string ExecutionTimeLimit { get; set; }
        public bool Enabled { get; set; } = true;
        public int Priority { get; set; }
        public _TASK_COMPATIBILITY Compatibility { get; set; }
        public bool Hidden { get; set; }
        public IIdleSettings IdleSettings { get; set; } = new IdleSettings();
        public bool RunOnlyIfIdle { get; set; }
    }

    public class IdleSettings : IIdleSettings
    {
        public bool StopOnIdleEnd { get; set; }
        public bool RestartOnIdle { get; set; }
    }

    public class TriggerCollection : ITriggerCollection
    {
        private readonly List<Trigger> triggers = new List<Trigger>();

        public ITrigger Create(_TASK_TRIGGER_TYPE2 Type)
        {
            var trigger = new Trigger { Type = Type };
            triggers.Add(trigger);
            return trigger;
        }

        public IEnumerator GetEnumerator()
        {
            return triggers.GetEnumerator();
        }
    }

    public class Trigger : ITrigger
    {
        public _TASK_TRIGGER_TYPE2 Type { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class ActionCollection : IActionCollection
    {
        private readonly List<IAction> actions = new List<IAction>();

        public IAction Create(_TASK_ACTION_TYPE Type)
        {
            // This stub accepts only program actions; the Task Scheduler service also creates COM
            // handler and email actions.
            if (Type != _TASK_ACTION_TYPE.TASK_ACTION_EXEC)
            {
                throw new NotSupportedException("The stand-in only runs programs: " + Type);
            }
            var action = new ExecAction();
            actions.Add(action);
            return action;
        }

        public IEnumerator GetEnumerator()
        {
            return actions.GetEnumerator();
        }
    }

    public class ExecAction : IExecAction
    {
        public string Path { get; set; }
        public string Arguments { get; set; }
    }
}
