/*
 * There are three activator actions: On, Off and Trigger.
 */
namespace BralaDor.Targets
{
	public enum ActivatorAction
	{
		On,
		Off,
		Trigger
	}
}
