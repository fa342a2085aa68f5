// Stand-in for the Unity engine: the event system's handler interface, event data, UIBehaviour and ExecuteEvents.Execute.
using System;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public abstract class AbstractEventData
	{
	}

	public class BaseEventData : AbstractEventData
	{
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (Object.IsNull(target))
			{
				return false;
			}
			bool handled = false;
			foreach (Component c in target.m_Components.ToArray())
			{
				// Unity skips an inactive target; this stub skips only Behaviours that aren't
				// active and enabled.
				if (!(c is T handler) || (c is Behaviour b && !b.isActiveAndEnabled))
				{
					continue;
				}
				handled = true;
				try
				{
					functor(handler, eventData);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			return handled;
		}
	}
}
