namespace VelleRa.Common
{
    /// <summary>
    /// Takes the commands it is registered for on a controller.
    /// </summary>
    public interface ICommandHandler
    {
        void Excute(AppCommand appCmd);
    }
}
