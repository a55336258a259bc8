/*
 * Declares a public callback type with no parameters and no result.
 */
namespace SyneVex
{
    public delegate void NodeSelectEventHandler();
}
