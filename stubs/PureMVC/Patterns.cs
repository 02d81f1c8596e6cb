// Stand-in for the PureMVC framework (C# port): Facade, Notification, Notifier, Mediator and
// SimpleCommand.
using System;
using System.Collections.Generic;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name) : this(name, null, null) { }
        public Notification(string name, object body) : this(name, body, null) { }
        public Notification(string name, object body, string type) { Name = name; Body = body; Type = type; }

        public string Name { get; private set; }
        public object Body { get; set; }
        public string Type { get; set; }

        public override string ToString() { return "Notification " + Name + " (" + Type + "): " + Body; }
    }

    /// <summary>The single facade: the command map (Controller) and the mediators (View).</summary>
    public class Facade : IFacade
    {
        protected static IFacade m_instance;
        protected Controller m_controller;
        protected View m_view;

        protected Facade()
        {
            InitializeController();
            InitializeView();
        }

        public static IFacade Instance
        {
            get
            {
                if (m_instance == null) m_instance = new Facade();
                return m_instance;
            }
        }

        protected virtual void InitializeController() { if (m_controller == null) m_controller = new Controller(); }
        protected virtual void InitializeView() { if (m_view == null) m_view = new View(); }

        public void RegisterCommand(string notificationName, Type commandType) { m_controller.RegisterCommand(notificationName, commandType); }
        public void RemoveCommand(string notificationName) { m_controller.RemoveCommand(notificationName); }

        public void RegisterMediator(IMediator mediator) { m_view.RegisterMediator(mediator); }

        public void SendNotification(string notificationName) { NotifyObservers(new Notification(notificationName)); }
        public void SendNotification(string notificationName, object body) { NotifyObservers(new Notification(notificationName, body)); }

        /// <summary>Runs the command registered for the name, then tells the mediators that listen to it.</summary>
        public virtual void NotifyObservers(INotification notification)
        {
            m_controller.ExecuteCommand(notification);
            m_view.NotifyObservers(notification);
        }
    }

    public class Notifier : INotifier
    {
        protected Facade Facade { get { return (Facade)Facade.Instance; } }

        public virtual void SendNotification(string notificationName) { Facade.SendNotification(notificationName); }
        public virtual void SendNotification(string notificationName, object body) { Facade.SendNotification(notificationName, body); }
    }

    public class Mediator : Notifier, IMediator
    {
        public const string NAME = "Mediator";
        protected string m_mediatorName;

        public Mediator() : this(NAME, null) { }
        /// <summary>
        /// The view component is dropped in this stub, unlike PureMVC, which keeps it as the
        /// mediator's ViewComponent.
        /// </summary>
        public Mediator(string mediatorName, object viewComponent)
        {
            m_mediatorName = mediatorName ?? NAME;
        }

        public virtual string MediatorName { get { return m_mediatorName; } }

        public virtual IList<string> ListNotificationInterests() { return new List<string>(); }
        public virtual void HandleNotification(INotification notification) { }
        public virtual void OnRegister() { }
    }

    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification) { }
    }
}
