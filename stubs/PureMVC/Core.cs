// Stand-in for the PureMVC framework (C# port): the core actors. Controller maps notification
// names to command types; View keeps the mediators and who listens to which notification.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    public class Controller
    {
        protected Dictionary<string, Type> m_commandMap = new Dictionary<string, Type>();

        public virtual void ExecuteCommand(INotification notification)
        {
            Type commandType;
            if (!m_commandMap.TryGetValue(notification.Name, out commandType)) return;
            ICommand command = (ICommand)Activator.CreateInstance(commandType);
            command.Execute(notification);
        }

        public virtual void RegisterCommand(string notificationName, Type commandType) { m_commandMap[notificationName] = commandType; }
        public virtual void RemoveCommand(string notificationName) { m_commandMap.Remove(notificationName); }
    }

    public class View
    {
        protected Dictionary<string, IMediator> m_mediatorMap = new Dictionary<string, IMediator>();
        protected Dictionary<string, List<IMediator>> m_observerMap = new Dictionary<string, List<IMediator>>();

        /// <summary>Handlers run over a copy of the listener list, so they may register or remove mediators.</summary>
        public virtual void NotifyObservers(INotification notification)
        {
            List<IMediator> observers;
            if (!m_observerMap.TryGetValue(notification.Name, out observers)) return;
            foreach (IMediator mediator in observers.ToArray())
                mediator.HandleNotification(notification);
        }

        /// <summary>The interests are asked once, here; registering a name twice does nothing.</summary>
        public virtual void RegisterMediator(IMediator mediator)
        {
            if (m_mediatorMap.ContainsKey(mediator.MediatorName)) return;
            m_mediatorMap[mediator.MediatorName] = mediator;
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
                foreach (string name in interests)
                {
                    List<IMediator> observers;
                    if (!m_observerMap.TryGetValue(name, out observers)) m_observerMap[name] = observers = new List<IMediator>();
                    if (!observers.Contains(mediator)) observers.Add(mediator);
                }
            mediator.OnRegister();
        }
    }
}
