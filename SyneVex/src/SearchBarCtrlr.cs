/*
 * Declares an internal class with no state and only an empty constructor.
 */
namespace SyneVex
{
    class SearchBarCtrlr
    {
        public SearchBarCtrlr()
        {
        }
    }
}
