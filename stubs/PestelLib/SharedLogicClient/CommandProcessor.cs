// Replacement of the maker's framework (PestelLib.SharedLogicClient): runs the client's commands. Each command
// is put into a new S.Command (into the member of its type), stamped with the next serial number and the shared
// time, kept in the batch that is handed to the RequestQueue for the server at the end of the frame (in the order
// of the serial numbers) and applied by the shared logic (ISharedLogic, from the container).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogicBase;
using S;
using UnityDI;
using UnityEngine;

namespace PestelLib.SharedLogicClient
{
    public class CommandProcessor : MonoBehaviour
    {
        /// <summary>The member of S.Command that holds a command of each type.</summary>
        private static readonly Dictionary<Type, PropertyInfo> Members = typeof(Command).GetProperties()
            .Where(p => p.CanWrite && p.PropertyType.IsClass)
            .ToDictionary(p => p.PropertyType);

        private readonly StringBuilder _log = new StringBuilder();
        private CommandBatch _batch = new CommandBatch();

        /// <summary>Raised after each command has been applied to the state.</summary>
        public event Action OnCommandProcessed;

        /// <summary>Applies the command (an S.Command* message) now; onProcessed is called once it has been.</summary>
        public void ExecuteCommand(object command, Action onProcessed = null)
        {
            var sharedLogic = ContainerHolder.Container.Resolve<ISharedLogic>();
            var wrapped = new Command
            {
                SerialNumber = sharedLogic.State.CommandSerialNumber + 1,
                Timestamp = ContainerHolder.Container.Resolve<SharedTime>().Now.Ticks
            };
            Members[command.GetType()].SetValue(wrapped, command);

            // Kept before it is applied, so a command that a handler runs meanwhile follows it.
            _log.AppendLine(wrapped.SerialNumber + " " + command.GetType().Name);
            _batch.commandsList.Add(wrapped);
            sharedLogic.Process(wrapped);

            if (OnCommandProcessed != null)
            {
                OnCommandProcessed();
            }
            if (onProcessed != null)
            {
                onProcessed();
            }
        }

        /// <summary>The serial numbers and types of the commands run in this session, one a line.</summary>
        public string GetCommandLog()
        {
            return _log.ToString();
        }

        private void LateUpdate()
        {
            if (_batch.commandsList.Count == 0)
            {
                return;
            }
            // The state after the batch goes with it, so the server keeps the profile the commands led to.
            _batch.State = ContainerHolder.Container.Resolve<ISharedLogic>().State;
            ContainerHolder.Container.Resolve<RequestQueue>().SendCommandBatch(_batch);
            _batch = new CommandBatch();
        }
    }
}
