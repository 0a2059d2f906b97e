/*
 * Adds Transform extensions that fade a CanvasGroup's alpha over 0.3 seconds, adding a CanvasGroup
 * when none exists. Each fade runs an optional callback when it finishes.
 */
using UnityEngine;
using System;
using DG.Tweening;

public static class DOTweenExt
{
	//Fade out
	public static Tweener FadeOut(this Transform me, System.Action action = null)
	{
		var cg = me.GetOrAddComponent<CanvasGroup>();
		cg.interactable = false;
		return DOTween.To(() => cg.alpha, x => cg.alpha = x, 0, 0.3f).SetTarget(me).OnComplete(() => {
			// Input is disabled as soon as the fade starts, and the object is deactivated only
			// once the fade ends.
			cg.gameObject.SetActive(false);
			if (action != null) action();			
		});
	}

	//Fade in
	public static Tweener FadeIn(this Transform me, System.Action action = null)
	{
		var cg = me.GetOrAddComponent<CanvasGroup>();
		cg.gameObject.SetActive(true);
		// Kills tweens targeted at this transform, such as a running FadeOut, without completing
		// them, so that tween's deactivation callback never fires.
		DOTween.Kill(me, false);
		return DOTween.To(() => cg.alpha, x => cg.alpha = x, 1, 0.3f).OnComplete(() =>
		{
            cg.interactable = true;
            if (action != null) action();
		});
	}
	
}
