using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a Graphic or CanvasGroup alpha over time, then removes itself once done.
/// </summary>
public class MyTween : MonoBehaviour
{
	public float targetAlpha;
	public float fadeSpeed;
	public float fadeStartTime;

	public bool deactivateOnFadeOut = false;

	Graphic graphic;
	CanvasGroup canvasGroup;
	float t=0;

	public float currentAlpha;

	Color clearColor = new Color(1, 1, 1, 0);

	static public void FadeAlpha(GameObject game_object, float _target = 1, float _time = 1, float _delay = 0, float init_alpha = -1)
	{
		// An existing MyTween is reused, so a new fade replaces a running one.
		MyTween tween = game_object.transform.GetOrAddComponent<MyTween>();
		tween.StartFade(_target, _time, _delay, init_alpha);
	}

	static public void FadeIn(GameObject game_object, float _time = 1, float _delay=0)
	{
		FadeAlpha(game_object, 1, _time, _delay, 0);
	}

	static public void FadeOutAndDeactivate(GameObject game_object )
	{
		// Inactive objects get no Update, so the tween would never finish.
		if(!game_object.activeSelf)
			return;
		MyTween tween = game_object.transform.GetOrAddComponent<MyTween>();
		tween.StartFade(0, 1, 0, -1);
		tween.deactivateOnFadeOut = true;
	}

	public void StartFade(float _target=1, float _time=1, float delay=0, float _init_alpha = -1)
	{
		t=0;
		fadeStartTime = Time.time + delay;
		fadeSpeed = _time;
		targetAlpha = _target;
		// A negative init alpha means start from the current alpha.
		if(_init_alpha >=0)
		{
			currentAlpha = _init_alpha;
			SetAlpha();
		}
		else
		{
			currentAlpha = GetAlpha();
		}
	}

	void Awake()
	{
		graphic = GetComponent<Graphic>();
		canvasGroup = GetComponent<CanvasGroup>();
		
		//CanvasGroup의 기본적인 사용 방법은 alpha 1, interactable 1, blocksRaycasts 1 로 해서 사용하는건데
		//이 코드 상으로는 alpha를 얻어올때 canvasGroup이나 graphic이 없으면 fadeIn, FadeOut 함수 사용시 문제가 발생
		//그래서, graphic과 canvasGroup이 없는 경우 canvasGroup이 있는 것으로 간주하고 하는 건 어떨까?
		//canvasGroup을 Fade해도 그다지 문제가 없을 것 같음
		if(graphic == null && canvasGroup == null)
		{
			// With neither component, GetAlpha would return -1, so a CanvasGroup is added to fade
			// instead.
			canvasGroup = transform.GetOrAddComponent<CanvasGroup>();
		}

		currentAlpha = GetAlpha();
	}

	float GetAlpha()
	{
		// The Graphic's alpha is read first, but SetAlpha writes both when both exist.
		if(graphic != null)
			return graphic.color.a;
		if(canvasGroup != null)
			return canvasGroup.alpha;
		return -1;
	}

	void SetAlpha()
	{
		if(graphic != null)
		{
			var color = graphic.color;
			color.a = currentAlpha;
			graphic.color = color;
		}
		if(canvasGroup != null)
			canvasGroup.alpha = currentAlpha;
	}

	// Update is called once per frame
	void Update ()
	{
		// fadeSpeed is a duration in seconds: 0.5 makes t reach 1 after 0.5 s. Before
		// fadeStartTime t stays 0 and alpha holds.
		if(t<1 && Time.time > fadeStartTime)
			t += Time.deltaTime/fadeSpeed;
		
		// Lerping from the alpha already moved gives an ease-out; at t >= 1 it lands exactly on
		// targetAlpha.
		currentAlpha = Mathf.Lerp(currentAlpha, targetAlpha, t);
		SetAlpha();

		if(t>=1)
		{
			// Only a fade that reached 0 deactivates the object.
			if(deactivateOnFadeOut && currentAlpha==0)
				gameObject.SetActive(false);
			Destroy(this);
		}
	}

	
}
