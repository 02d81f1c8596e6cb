/*
 * Hides a two-layer hero skill info popup. When the popup is flagged as shown, DisplayMsOff fades
 * each layer flagged as shown from opaque to clear over 0.5 s, and SetOff then deactivates both
 * layers.
 */
using UnityEngine;

public class UiSkillHeroMs : MonoBehaviour
{
	private bool _isShow;
	public GameObject Layer1;
	public GameObject Layer2;
	public UISprite Layer1Frame;
	public UILabel HeroName;
	public UILabel SCd;
	public UILabel CCd;
	public UILabel SkillName;
	public UILabel SkillDescribe;
	public UISprite Layer2Frame;
	private bool _hasShowLayer1;
	private bool _hasShowLayer2;
	public void DisplayMsOff()
	{
		if (!_isShow)
			return;
		CloseLayer();
	}

	private void CloseLayer()
	{
		if (_hasShowLayer1)
		{
			// The flags are cleared before fading so that a repeated call starts no second fade.
			_hasShowLayer1 = false;
			LeanTween.value(gameObject, "Transparent1Off", 1f, 0f, 0.5f,new object[]
				{
					"ease",LeanTweenType.linear,"onCompleteTarget",gameObject,"onComplete","SetOff"
				});
		}

		if (_hasShowLayer2)
		{
			_hasShowLayer2 = false;
			LeanTween.value(gameObject, "Transparent2Off", 1f, 0f, 0.5f,new object[]
				{
					"ease",LeanTweenType.linear,"onCompleteTarget",gameObject,"onComplete","SetOff"
				});
		}

	}
	private void Transparent1Off(float val)
	{
		Layer1Frame.alpha = val;
		HeroName.alpha = val;
		SCd.alpha = val;
		CCd.alpha = val;
	}
	private void Transparent2Off(float val)
	{
		SkillName.alpha = val;
		SkillDescribe.alpha = val;
		Layer2Frame.alpha = val;
	}

	private void Transparent1(float val)
	{
		Layer1Frame.alpha = val;
		HeroName.alpha = val;
		SCd.alpha = val;
		CCd.alpha = val;
	}
	private void Transparent2(float val)
	{
		SkillName.alpha = val;
		SkillDescribe.alpha = val;
		Layer2Frame.alpha = val;
	}


	/// <summary>
	/// Runs at the end of each fade, so it runs twice when both layers were shown; deactivating
	/// again has no further effect.
	/// </summary>
	private void SetOff()
	{
		Layer1.SetActive(false);
		Layer2.SetActive(false);
	}
}
