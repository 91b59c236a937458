// Stand-in for torneTec.Common.MessageHandler: messages in a tree, texts from plain message tables
// ("<module>.messages" files of code=text lines in the resource paths), a log file in the log directory,
// and a modal message dialog with details.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.Configuration;

namespace torneTec.Common.MessageHandler
{
    public enum Severity { Information, None, Warning, FatalError, Error, Conditioned, Advice }

    public enum DialogFormat { Modal, OkCancel, YesNo, YesNoCancel }

    public enum DialogResultCode { Ok, Cancel, Yes, No }

    public delegate void MessagesSubmittedHandler(IReadOnlyList<IMessage> messages);

    public interface IMessage
    {
        string ModuleName { get; }
        Severity Severity { get; }
        string GetMessageText();
    }

    public interface IParameterListItem
    {
        object Value { get; }
    }

    public class ParameterListItem : IParameterListItem
    {
        public ParameterListItem(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public class BaseMessage : IMessage
    {
        internal readonly List<BaseMessage> Children = new List<BaseMessage>();
        private readonly List<object> parameters = new List<object>();

        public BaseMessage(Severity severity)
        {
            Severity = severity;
        }

        public int MainModuleNumber { get; set; }
        public int SubModuleNumber { get; set; }
        public string ModuleName { get; set; }
        public DialogFormat DialogFormat { get; set; }
        public Severity Severity { get; set; }
        internal int MessageCode { get; set; }
        internal string Template { get; set; }

        public void AddParameter(object parameter)
        {
            parameters.Add(parameter);
        }

        public string GetMessageText()
        {
            if (Template != null)
            {
                return string.Format(Template, parameters.ToArray());
            }
            string text = string.Join(", ", parameters);
            return MessageCode == 0 ? text : $"{ModuleName} ({MainModuleNumber}.{SubModuleNumber}) message {MessageCode}: {text}";
        }
    }

    public interface IProductInfo
    {
        string ProductName { get; set; }
        void SetLogFileDirectory(EnvironmentAccessor environment);
        void ReadConfiguration(ReadSettings settings);
        void WriteProductLogHeader(string moduleName, bool overwrite);
    }

    public interface IMessageHandlerAdvanced
    {
        IProductInfo ProductInfo { get; }
        event MessagesSubmittedHandler MessagesSubmitted;
        void AddResourcePath(string path);
        IMessage SubmitChildMessage(int messageCode, Severity severity, DialogFormat dialogFormat, Collection<IParameterListItem> parameters, IMessage parent);
        IMessage SubmitMessage(IMessage message, IMessage parent);
        DialogResultCode DisplayMessages(IMessage message, IMessage detailsRoot, string caption);
        void DestroyMessageHandler();
    }

    public class MessageHandlerAdvancedFactory
    {
        public IMessageHandlerAdvanced CreateMessageHandlerAdvanced(int mainModuleNumber, int subModuleNumber, string moduleName)
        {
            return new MessageHandlerAdvanced(mainModuleNumber, subModuleNumber, moduleName);
        }
    }

    internal class MessageHandlerAdvanced : IMessageHandlerAdvanced, IProductInfo
    {
        private static readonly object LogLock = new object();
        private readonly int mainModuleNumber, subModuleNumber;
        private readonly string moduleName;
        private readonly List<string> resourcePaths = new List<string>();
        private string logFileDirectory;

        public MessageHandlerAdvanced(int mainModuleNumber, int subModuleNumber, string moduleName)
        {
            this.mainModuleNumber = mainModuleNumber;
            this.subModuleNumber = subModuleNumber;
            this.moduleName = moduleName;
        }

        public event MessagesSubmittedHandler MessagesSubmitted;

        public IProductInfo ProductInfo => this;

        public string ProductName { get; set; }

        internal string LogFile => Path.Combine(logFileDirectory, ProductName + ".log");

        public void SetLogFileDirectory(EnvironmentAccessor environment)
        {
            logFileDirectory = environment.LogFileDirectory;
        }

        /// <summary>
        /// The value LogFileDirectory of section MessageHandler, where set, moves the log file.
        /// </summary>
        public void ReadConfiguration(ReadSettings settings)
        {
            logFileDirectory = settings.ReadString("MessageHandler", "LogFileDirectory", logFileDirectory);
        }

        public void WriteProductLogHeader(string moduleName, bool overwrite)
        {
            WriteLog($"===== {ProductName} - {moduleName} - started {DateTime.Now:yyyy-MM-dd HH:mm:ss} =====", !overwrite);
        }

        private void WriteLog(string line, bool append = true)
        {
            lock (LogLock)
            {
                Directory.CreateDirectory(logFileDirectory);
                using (StreamWriter writer = new StreamWriter(LogFile, append))
                {
                    writer.WriteLine(line);
                }
            }
        }

        public void AddResourcePath(string path)
        {
            resourcePaths.Add(path);
        }

        private string FindTemplate(int messageCode)
        {
            foreach (string table in resourcePaths.Select(path => Path.Combine(path, moduleName + ".messages")).Where(File.Exists))
            {
                foreach (string line in File.ReadAllLines(table))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0 && line.Substring(0, separator).Trim() == messageCode.ToString())
                    {
                        return line.Substring(separator + 1);
                    }
                }
            }
            return null;
        }

        public IMessage SubmitChildMessage(int messageCode, Severity severity, DialogFormat dialogFormat, Collection<IParameterListItem> parameters, IMessage parent)
        {
            BaseMessage message = new BaseMessage(severity)
            {
                MainModuleNumber = mainModuleNumber,
                SubModuleNumber = subModuleNumber,
                ModuleName = moduleName,
                DialogFormat = dialogFormat,
                MessageCode = messageCode,
                Template = FindTemplate(messageCode),
            };
            foreach (IParameterListItem parameter in parameters)
            {
                message.AddParameter(parameter.Value);
            }
            return SubmitMessage(message, parent);
        }

        public IMessage SubmitMessage(IMessage message, IMessage parent)
        {
            (parent as BaseMessage)?.Children.Add((BaseMessage)message);
            WriteLog($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {message.Severity} {message.ModuleName}: {message.GetMessageText()}");
            MessagesSubmitted?.Invoke(new[] { message });
            return message;
        }

        public DialogResultCode DisplayMessages(IMessage message, IMessage detailsRoot, string caption)
        {
            List<string> details = new List<string>();
            void AddDetails(BaseMessage detail, string indent)
            {
                details.Add(indent + detail.GetMessageText());
                detail.Children.ForEach(child => AddDetails(child, indent + "    "));
            }
            if (detailsRoot is BaseMessage root)
            {
                AddDetails(root, string.Empty);
            }
            MessageDialog dialog = new MessageDialog(caption, message.GetMessageText(), details, (message as BaseMessage)?.DialogFormat ?? DialogFormat.Modal);
            switch (dialog.ShowDialog())
            {
                case DialogResult.Yes: return DialogResultCode.Yes;
                case DialogResult.No: return DialogResultCode.No;
                case DialogResult.Cancel: return DialogResultCode.Cancel;
                default: return DialogResultCode.Ok;
            }
        }

        public void DestroyMessageHandler()
        {
            MessagesSubmitted = null;
            resourcePaths.Clear();
        }
    }

    internal class MessageDialog : Form
    {
        public MessageDialog(string caption, string text, List<string> details, DialogFormat format)
        {
            Text = caption;
            ClientSize = new Size(460, details.Count > 0 ? 260 : 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            DialogResult[] results = format == DialogFormat.YesNoCancel ? new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes }
                : format == DialogFormat.YesNo ? new[] { DialogResult.No, DialogResult.Yes }
                : format == DialogFormat.OkCancel ? new[] { DialogResult.Cancel, DialogResult.OK } : new[] { DialogResult.OK };
            foreach (DialogResult result in results)
            {
                buttons.Controls.Add(new Button { Text = result.ToString(), DialogResult = result });
            }
            if (details.Count > 0)
            {
                Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Text = string.Join(Environment.NewLine, details) });
            }
            Controls.Add(new Label { Dock = DockStyle.Top, Height = 60, Padding = new Padding(10), Text = text });
            Controls.Add(buttons);
        }
    }

    /// <summary>
    /// Keeps the message dialog options that it reads (section MessageHandler\Dialog), nothing more.
    /// </summary>
    public class ManageMessageDialogService
    {
        private readonly IMessageHandlerAdvanced messageHandler;
        internal readonly Dictionary<string, string> Options = new Dictionary<string, string>();

        public ManageMessageDialogService(IMessageHandlerAdvanced messageHandler)
        {
            this.messageHandler = messageHandler;
        }

        public bool IsHelpAvailable { get; set; }

        public void ReadConfiguration(ReadSettings settings)
        {
            ReadSettings(settings);
        }

        public void ReadSettings(ReadSettings settings)
        {
            IValueNames names = settings.GetValueNames(@"MessageHandler\Dialog");
            for (int i = 0; i < names.Count; i++)
            {
                Options[names.Item(i)] = settings.ReadString(@"MessageHandler\Dialog", names.Item(i), "");
            }
        }
    }
}
