/*
 * Command contract: one Execute method receiving the INotification to handle.
 */
namespace PureMVC.Interfaces
{
    public interface ICommand
    {
        void Execute(INotification notification);
    }
}
