// Replacement of the maker's framework (PestelLib.TaskQueueLib): a start-up step (Task) and the queue that runs the
// steps one after another, each when the one before it has completed.
using System;
using System.Collections.Generic;

namespace PestelLib.TaskQueueLib
{
    public abstract class Task
    {
        /// <summary>A task calls OnComplete(this) when its work is done, at once or later.</summary>
        public Action<Task> OnComplete = task => { };

        public abstract void Run();
    }

    public class TaskQueue
    {
        private readonly Queue<Task> _tasks = new Queue<Task>();

        /// <summary>Raised when the last task has completed.</summary>
        public event Action OnComplete;

        public void AddTask(Task task)
        {
            _tasks.Enqueue(task);
        }

        public void Run()
        {
            if (_tasks.Count == 0)
            {
                OnComplete?.Invoke();
                return;
            }
            var task = _tasks.Dequeue();
            task.OnComplete = completed => Run();
            task.Run();
        }
    }
}
