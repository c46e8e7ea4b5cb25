using UnityEngine;

/// <summary>
/// !CAUTION! Deprecated class. Multiple instances contain this class's script. Be aware, though, some of the instances are used (probably). Be careful when removing this scripts from them, as the may contain required reference setups on the scene.
/// </summary>
public class BaseScene : MonoBehaviour
{
	protected GameObject controls;
	protected GameObject fade;
	
	public virtual void Init()
	{
		controls = GameObject.FindWithTag("Controls");
		fade = GameObject.Find("GUICamera").transform.Find("Canvas/FADER").gameObject;
		FadeOut();
	}
	
	public virtual void LoadMenu()
	{
		FadeIn(() => {
			Application.LoadLevel("menu_mishkas");
		}, true);
	}
	
	public void FadeIn(UITweener.OnFinished action = null, bool loading = false)
	{
		Fade(new Color(0,0,0,0), Color.black, action, loading);
	}
	
	public void FadeOut(UITweener.OnFinished action = null, bool loading = false)
	{
		Fade(Color.black, new Color(0,0,0,0), action, loading);
	}
	
	public void Fade(Color start, Color end, UITweener.OnFinished fadeEnd = null, bool loading = false)
	{
		TweenTextColor fadeTween = fade.GetComponent<TweenTextColor>(); 
		fadeTween.delay = 0f;
		fadeTween.from = start;
		fadeTween.to = end;
		fadeTween.Reset();
		fadeTween.enabled = true;
		
		if (!loading || (end != Color.black))
		{
			fade.transform.Find("Text").gameObject.SetActive(false);
		}
		
		
		if (fadeEnd != null)
		{
			fadeTween.onFinished = () => {
				if (loading && (end == Color.black))
				{
					fade.transform.Find("Text").gameObject.SetActive(true);
				}
				fadeEnd();
			};
		}
		
	}
}
