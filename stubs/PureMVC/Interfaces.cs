// Stand-in for the PureMVC framework (C# port): the interfaces besides ICommand and IProxy,
// which src/PureMVC/Interfaces already holds.
using System;
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }
        object Body { get; set; }
        string Type { get; set; }
    }

    public interface INotifier
    {
        void SendNotification(string notificationName);
        void SendNotification(string notificationName, object body);
    }

    public interface IMediator
    {
        string MediatorName { get; }
        IList<string> ListNotificationInterests();
        void HandleNotification(INotification notification);
        void OnRegister();
    }

    public interface IFacade : INotifier
    {
    }
}
