/*
 * Wraps one lazily created message handler for the module and mirrors what it reports into a log
 * view. The private constructor builds the handler, points it at resources and configuration,
 * attaches a dialog service, subscribes to submitted messages and writes the product log header.
 * The SubmitMessage overloads turn parameters, text or exception chains into messages, optionally
 * nested under a parent, and the ShowDialog overloads display a message with an optional details
 * tree. Terminate unsubscribes, destroys the handler and clears the shared instance, so the next
 * Instance read builds a new helper.
 */
using torneTec.Common.Configuration;
using torneTec.Common.MessageHandler;

using System;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    using System.Collections.Generic;

    public class MessageHelper
    {
        public const string ProductName = "Real-Time Testing";
        public const string ModuleName = "RealTimeTestManager";

        internal const int MainModuleNumber = 215;
        internal const int SubModuleNumber = 0;

        /// <summary>
        /// Null until Instance is first read, and null again after Terminate.
        /// </summary>
        static MessageHelper? messageHelper;

        public static MessageHelper Instance
        {
            // The ??= creates the helper on the first read and returns that same object on every
            // later read.
            get { return messageHelper ??= new(); }
        }

        private IMessageHandlerAdvanced? MessageHandler { get; set; }
        internal ManageMessageDialogService? ManageMessageDialogService { get; private set; }

        internal Plugin.Implementation.LogViewControl? LogViewControl { get; set; }

        /// <summary>
        /// The handler is created first because the resource path, product info and dialog service
        /// below are all set on it or built from it.
        /// </summary>
        private MessageHelper()
        {
            EnvironmentAccessor environmentAccessor = new();

            MessageHandlerAdvancedFactory factory = new();
            // These module numbers and module name are the same ones StringMessage stamps onto its
            // own messages.
            MessageHandler = factory.CreateMessageHandlerAdvanced(MainModuleNumber, SubModuleNumber, ModuleName);

            MessageHandler.AddResourcePath(environmentAccessor.ExecutablePath);

            var productInfo = MessageHandler.ProductInfo;
            productInfo.ProductName = ProductName;
            MessageHandler.ProductInfo.SetLogFileDirectory(environmentAccessor);
            productInfo.ReadConfiguration(environmentAccessor.ReadSettingsGlobal);

            ManageMessageDialogService = new ManageMessageDialogService(MessageHandler);
            ManageMessageDialogService.IsHelpAvailable = false;
            ManageMessageDialogService.ReadConfiguration(environmentAccessor.ReadSettingsGlobal);
            ManageMessageDialogService.ReadSettings(environmentAccessor.ReadSettings);

            // From here on, every batch the handler submits passes through MessagesSubmitted;
            // Terminate removes this subscription.
            MessageHandler.MessagesSubmitted += MessagesSubmitted;

            productInfo.WriteProductLogHeader(ModuleName, false);
        }

        /// <summary>
        /// Drops the whole batch when no log view is assigned and skips null entries. Information
        /// maps to Information, Advice to Warning, and Warning, Error and FatalError to Error, so a
        /// Warning appears in the view as an error. None, Conditioned and any other severity are
        /// not shown.
        /// </summary>
        private void MessagesSubmitted(IReadOnlyList<IMessage> messages)
        {
            if (LogViewControl == null)
            {
                return;
            }

            Core.LogLevel logLevel = Core.LogLevel.Information;

            bool show = true;

            foreach (var message in messages)
            {
                if (message == null)
                {
                    continue;
                }

                // The flag must be reset for each message, because a hidden message earlier in the
                // batch leaves it false.
                show = true;

                string messageFrom = message.ModuleName;

                switch (message.Severity)
                {
                    case Severity.Information:
                    {
                        logLevel = Core.LogLevel.Information;
                        break;
                    }
                    case Severity.None:
                    {
                        show = false;
                        break;
                    }
                    case Severity.Warning:
                    case Severity.FatalError:
                    case Severity.Error:
                    {
                        logLevel = Core.LogLevel.Error;
                        break;
                    }
                    case Severity.Conditioned:
                    {
                        show = false;
                        break;
                    }
                    case Severity.Advice:
                    {
                        logLevel = Core.LogLevel.Warning;
                        break;
                    }
                    default:
                    {
                        show = false;
                        break;
                    }
                }

                if (show)
                {
                    string text = message.GetMessageText();
                    // The timestamp is the moment of logging, not when the message was created.
                    LogViewControl.CreateLogMessage(logLevel, messageFrom, DateTime.Now, string.Empty, string.Empty, text);
                }
            }                     
        }

        /// <summary>
        /// Any reference still held to this object afterwards has a null handler; callers should
        /// read Instance again to get a fresh helper.
        /// </summary>
        public void Terminate()
        {
            MessageHandler.MessagesSubmitted -= MessagesSubmitted;
            ManageMessageDialogService = null;

            MessageHandler.DestroyMessageHandler();
            MessageHandler = null;

            messageHelper = null;
        }

        /// <summary>
        /// Each argument is wrapped in its own ParameterListItem, in order; with no arguments an
        /// empty collection is sent.
        /// </summary>
        public IMessage SubmitMessage(int messageCode, Severity severity, DialogFormat dialogInfo, IMessage parent, params object[] parameterArray)
        {
            var collection = new System.Collections.ObjectModel.Collection<IParameterListItem>();
            foreach (var item in parameterArray)
            {
                collection.Add(new ParameterListItem(item));
            }

            return MessageHandler.SubmitChildMessage(messageCode, severity, dialogInfo, collection, parent);
        }

        public IMessage SubmitMessage(string messageData, IMessage parent)
        {
            StringMessage message = new StringMessage(messageData, Severity.Information, DialogFormat.Modal);
            return MessageHandler.SubmitMessage(message, parent);
        }

        public IMessage SubmitMessage(string messageData, Severity severity, DialogFormat dialogFormat, IMessage parent)
        {
            StringMessage message = new StringMessage(messageData, severity, dialogFormat);
            return MessageHandler.SubmitMessage(message, parent);
        }

        /// <summary>
        /// Does nothing when parent is null. Each non-empty message in the chain becomes a child of
        /// the one submitted before it, so an outer exception with two nested inner ones gives a
        /// three-level chain under parent. Empty messages are skipped without breaking the chain.
        /// </summary>
        public void SubmitMessage(Exception exception, Severity severity, DialogFormat dialogFormat, IMessage parent)
        {
            if (parent == null)
            {
                return;
            }

            while (exception != null)
            {
                if (!string.IsNullOrEmpty(exception.Message))
                {
                    parent = SubmitMessage(exception.Message, severity, dialogFormat, parent);
                }

                exception = exception.InnerException;
            }
        }

        /// <summary>
        /// The first non-empty exception message is submitted with no parent and becomes the root.
        /// Later messages are submitted under that root, so for messages "A", "B" and "C" the
        /// details show A with B and C as siblings below it. With no exception, or only empty
        /// messages, the dialog has no details.
        /// </summary>
        public DialogResultCode ShowDialog(IMessage message, Exception? exception = null, string? caption = null)
        {
            IMessage? rootDetailMessage = null;
            IMessage? parent = null;

            while (exception != null)
            {
                if (!string.IsNullOrEmpty(exception.Message))
                {
                    parent = SubmitMessage(exception.Message, Severity.Error, DialogFormat.Modal, rootDetailMessage);
                }

                if (rootDetailMessage == null)
                {
                    rootDetailMessage = parent;
                }

                exception = exception.InnerException;
            }

            return ShowDialog(message, rootDetailMessage, caption);
        }

        public DialogResultCode ShowDialog(IMessage message, IMessage? detailsRootMessage, string? caption = null)
        {
            if (string.IsNullOrEmpty(caption))
            {
                caption = ModuleName;
            }

            return MessageHandler.DisplayMessages(message, detailsRootMessage, caption);
        }

        public DialogResultCode ShowDialog(IMessage message, string? caption = null)
        {
            if (string.IsNullOrEmpty(caption))
            {
                caption = ModuleName;
            }

            return MessageHandler.DisplayMessages(message, null, caption);
        }

        public class StringMessage : BaseMessage
        {
            /// <summary>
            /// The base is given Error, but the severity argument overwrites it below, so the
            /// argument decides; the text becomes the only parameter.
            /// </summary>
            public StringMessage(string message, Severity severity = Severity.Information, DialogFormat dialogFormat = DialogFormat.Modal)
                : base(Severity.Error)
            {
                this.MainModuleNumber = MessageHelper.MainModuleNumber;
                this.SubModuleNumber = MessageHelper.SubModuleNumber;
                this.ModuleName = MessageHelper.ModuleName;

                this.DialogFormat = dialogFormat;
                this.Severity = severity;

                this.AddParameter(message);
            }
        }
    }
}
