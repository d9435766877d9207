using UnityEngine;
using DG.Tweening;
using System;
using System.Collections;

public class ViewTransition : MonoBehaviour
{
	public static ViewTransition Instance = null;
	public CanvasGroup canvasGroup;
	public System.Action toDo;
    public System.Action endToDo;
	private float delay;
	const float FadeTime = 0.25f;
	Tween fadeTween;

	void Awake()
	{
		Instance = this;
	}

	IEnumerator Start()
	{
		canvasGroup.alpha = 0;
        if (delay > 0)
		    yield return new WaitForSeconds(delay);

		fadeTween = canvasGroup.DOFade(1, FadeTime).SetUpdate(true).OnComplete(() => 
        {
            
            CompleteToDo();

		});
	}

	void Update()
	{
		transform.SetAsLastSibling();
	}

	void CompleteToDo()
	{
		if (toDo != null)
			toDo();

		transform.SetAsLastSibling();
		fadeTween = canvasGroup.DOFade(0, FadeTime).SetUpdate(true).OnComplete(() => {

			DestroyImmediate(gameObject);

            if(endToDo != null)
            {
                endToDo();
            }
		});
	}

	void OnDestroy()
	{
		Instance = null;
	}

	public static ViewTransition Fade(System.Action todo)
	{
		return Fade(todo, 0);
	}

	public static ViewTransition Fade(System.Action todo, float t)
	{
		if (Instance != null) 
		{
			if (Instance.fadeTween != null)
				Instance.fadeTween.Kill();
			Instance.toDo = todo;
			// A running instance is reused: its action is replaced and it fades in from the
			// current alpha, so the time scales with what is left; at alpha 0.6 it takes 0.1
			// seconds.
			Instance.fadeTween = Instance.canvasGroup.DOFade(1, (1 - Instance.canvasGroup.alpha) * FadeTime).SetUpdate(true).OnComplete(() => {
				Instance.CompleteToDo();

			});
		} 
		else
		{
			Instance = PrefabManager.New("ViewTransition").GetComponent<ViewTransition>();
			Instance.transform.SetParent(MyCanvas.Main.transform, false);
			Instance.toDo = todo;
			Instance.delay = t;
		}
		return Instance;
	}

    public void OnEnd(System.Action todo)
    {
        this.endToDo = todo;
    }
}
