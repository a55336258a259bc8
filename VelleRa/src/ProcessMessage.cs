/*
 * Declares two enums, process kinds and message kinds, with no logic.
 */
namespace VelleRa
{
    public enum ProcessMessageType
    {
        vellera,
        liveupdater,
        installer
    }

    public enum ProcessMessage
    {
        exitapp,
        open
    }
}
