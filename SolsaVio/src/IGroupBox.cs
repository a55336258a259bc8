/*
 * Group box control that adds its children as IControl values through AddChild.
 */
namespace SolsaVio
{
    public interface IGroupBox : IControl
    {
        void AddChild(IControl control);
    }
}
