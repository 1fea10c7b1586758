// Replacement of the maker's framework (PestelLib.Log.Sources): a named log that gathers messages, each with its
// frame, and writes them out on Dump.
using System.Text;
using UnityEngine;

namespace PestelLib.Log.Sources
{
    public class Log
    {
        private readonly string _name;
        private readonly StringBuilder _messages = new StringBuilder();

        public Log(string name)
        {
            _name = name;
        }

        public void Message(string message)
        {
            _messages.Append('[').Append(Time.frameCount).Append("] ").AppendLine(message);
        }

        public void Dump()
        {
            if (_messages.Length == 0)
                return;
            Debug.Log(_name + ":\n" + _messages);
            _messages.Clear();
        }
    }
}
