/*
 * Control contract that adds a switch for the default button style.
 */
namespace SolsaVio
{
	public interface IButton : IControl
	{
		bool UseDefaultStyle{get;set;}
	}
}
