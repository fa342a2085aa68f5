/*
 * Plays a short DOTween punch-and-flash on a UI Text. The sequence is tagged with the Text's
 * instance id, so calling again while it runs does nothing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public static class CanvasAnimator
{
	public static void AnimateText(Text txt, AnimationType type, float delay = 0)
	{
		int id = txt.GetInstanceID();
		if(DOTween.IsTweening(id))
		{
			return;
		}

		switch(type)
		{
			case AnimationType.Shake:
			case AnimationType.Emphasize:
				Color cColor = txt.color;
				float duration = 0.5f;
				
				Sequence animator = DOTween.Sequence();
				
				// Scale and rotation punches run together for 0.5 s; the colour goes to red over
				// the first 0.25 s and back to the saved colour over the second.
				animator
					.Append(txt.transform.DOPunchScale(new Vector2(0.1f, 0.1f), duration, 10, 1))
					.Join(txt.transform.DOPunchRotation(new Vector3(0, 0, 20), duration, 10, 1))
					.Join(txt.DOColor(Color.red, duration / 2))
					.Insert(duration / 2, txt.DOColor(cColor, duration / 2));
				
				// The delay is added at the start of the sequence, so the IsTweening check also
				// blocks new calls during the wait.
				animator.PrependInterval(delay);
				animator.SetId(id);
				animator.Play();
				break;
		}		
	}
}
