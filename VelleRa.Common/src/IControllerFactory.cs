namespace VelleRa.Common
{
    /// <summary>
    /// Published by the client process so other processes can reach its controller.
    /// </summary>
    public interface IControllerFactory
    {
        IPrimaryController GetController();
    }
}
