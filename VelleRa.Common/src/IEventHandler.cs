namespace VelleRa.Common
{
    /// <summary>
    /// Takes the events it is registered for on a controller.
    /// </summary>
    public interface IEventHandler
    {
        void Handle(AppEvent appEvent);
    }
}
