// Stand-in for the test manager's Core assembly: log levels, log message data and the simulated platform's
// board types.
using System;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Core
{
    public enum LogLevel
    {
        Info,
        Information = Info,
        Warning,
        Error
    }

    public enum BoardType
    {
        None,
        Simulator,
        SimulatorMultiCore
    }

    public class LogMessageEventArgs : EventArgs
    {
        public LogMessageEventArgs(LogLevel logLevel, string module, DateTime time, string board, string sequence, string message)
        {
            LogLevel = logLevel;
            Module = module;
            Time = time;
            Board = board;
            Sequence = sequence;
            Message = message;
        }

        public LogLevel LogLevel { get; }
        public string Module { get; }
        public DateTime Time { get; }
        public string Board { get; }
        public string Sequence { get; }
        public string Message { get; }
    }
}

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts
{
    public enum UserControlType { Log, Sequence, CreateSequence, PluginRegistry, About }
}
