/*
 * This declares the contract for objects that can be destroyed through DoDestruct.
 */
namespace BralaDor.Actions
{
	public interface IDestructible
	{
		void DoDestruct();
	}
}
