/*
 * Plays a card-draw reveal. ChouKaAnimationGo prepares a CardMsLoad front, which is instantiated
 * once and parented to Camera. It fills the front with the hero and activates this object. A click
 * fades the card back, and a timed chain of LeanTween rotations then swaps the back for the front.
 * The static _bGuide flag decides whether the reveal ends with both buttons or only a centred
 * Btn2.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class Chouka : MonoBehaviour {
	public delegate void AgainOneCard(GameObject ob);

	public GameObject Camera;
	public GameObject PreCardMsLoad;
	public GameObject InsCardMsLoad;
	public CardMsLoad CardMsLoad ;
	public UITexture Hero;
	public UISprite Charecter;
	public UISprite County;
	public UIGrid StarGrid;
	public UILabel Name;
	public System.Collections.Generic.List<GameObject> Stars;
	public GameObject StarOff;
	public GameObject Ef;
	public TweenAlpha CardBMasktTweenAlpha;
	public UITexture CardBMaskt;
	public GameObject Tips;
	public bool HasRote;
	public bool FinishRote;
	public bool HasClick;
	public bool HasClickBtn;
	public GameObject Btn1;
	public GameObject Btn2;
	AgainOneCard _callback;

	static bool _bGuide=false;

	Vector3 _btn1Pos;
	Vector3 _btn2Pos;

	void OnEnable()
	{
		// Open_Button and OnDisable restore these positions after the guide layout moves Btn2.
		_btn1Pos = Btn1.transform.position;
		_btn2Pos = Btn2.transform.position;
	}

	void OnDisable()
	{
		_bGuide = false;
		if(Btn1 !=null)Btn1.transform.position = _btn1Pos;
		if(Btn2 !=null)Btn2.transform.position = _btn2Pos;
	}

	public static bool BGuideDisableAgianBtn(int val)
	{
		// Stores and returns whether the current local guide step equals val. While this is true,
		// the reveal ends in the guide layout; OnDisable clears it.
		return _bGuide = UIDataManager.Instance.localGuideStep == val;
	}

	//=============callback===============
	public void ChouKaAnimationGo(HeroConfig config, AgainOneCard callback = null)
	{
		// The card is reset and filled before this object activates, and Wait switches the camera
		// on 0.2 seconds later. AgainBtn later hands this object to the stored callback.
		Setup();
		SetupCardInfo(config);
		this.gameObject.SetActive(true);
		Invoke("Wait",0.2f);
		_callback = callback;
	}

	void Setup () 
	{
		if ( InsCardMsLoad == null )
		{
			InsCardMsLoad = (GameObject)UnityEngine.Object.Instantiate ( PreCardMsLoad );
		}

		InsCardMsLoad.transform.parent = this.Camera.transform;
		InsCardMsLoad.transform.localPosition = new Vector3(-5,65,625);
		InsCardMsLoad.transform.localScale = new Vector3(1,1,1);
		
		// Rotate is relative to the current rotation. A fresh instance ends at -90 degrees about
		// Y, and a front left at 0 by a finished reveal returns to -90, which RoteCard2 turns back
		// to 0.
		InsCardMsLoad.transform.Rotate(new Vector3(0,-90,0));
		InsCardMsLoad.SetActive(false);
		CardMsLoad = InsCardMsLoad.GetComponent<CardMsLoad>();
		Reset();

		Tips.SetActive(false);
		OpenTips();
	}
	
	void Wait()
	{
		Camera.SetActive(true);
	}
	void OpenTips()
	{
		// Tips reappear only until the card has been clicked.
		if(HasClick ==true)
			return;
		Tips.SetActive(true);
	}
	public void Go_Close()
	{
		this.gameObject.SetActive(false);
	}
	
	public void MyClick()
	{
		Tips.SetActive(false);
		HasClick = true;
		// HasRote lets repeated clicks start the reveal only once per Setup.
		if(HasRote ==false)
		{
			Ef.SetActive(true);
			HasRote = true;
			Go();
		}
	}
	
	
	
	void Go()
	{
		this.CardBMasktTweenAlpha.ResetToBeginning();
		this.CardBMasktTweenAlpha.PlayForward();	
	}
	
	public void OnFinishAlp()
	{
		// After a 0.5 second pause, the back turns to 90 degrees over 0.6 s. The front then
		// replaces it and turns to 0 over 0.5 s, and OnFinishRote shows the buttons.
		Invoke("RoteCard1",0.5f);
	}
	
	void RoteCard1()
	{
		float fTimeRote = 0.6f;
		LeanTween.rotateY(this.CardBMaskt.gameObject,90,fTimeRote).setOnComplete(RoteCard2);
	}
	void RoteCard2()
	{
		if(this.InsCardMsLoad != null)
		{   
			InsCardMsLoad.SetActive(true);
			this.CardBMaskt.gameObject.SetActive(false);
			float fTimeRote = 0.5f;
			LeanTween.rotateY (InsCardMsLoad.gameObject,0,fTimeRote).setOnComplete(OnFinishRote);
		}
	}
	void OnFinishRote()
	{
		FinishRote = true;
		
		if(_bGuide)
		{
			GuideStepAgainBtnDisable();
			return;
		}
		

		Open_Button();
	}

	void GuideStepAgainBtnDisable()
	{
		if(Btn2 != null)
		{
			var btn2 = Btn2.transform;
			Btn2.SetActive(true);
			// Centres Btn2 at world x 0. OnDisable and Open_Button put it back at the position
			// saved in OnEnable.
			btn2.position = new Vector3(0,btn2.position.y,btn2.position.z);}
	}

	void Open_Button()
	{
		if(Btn1 != null)
		{
			Btn1.SetActive(true);
			Btn1.transform.position = _btn1Pos;
		}
		
		if(Btn2 != null)
		{
			Btn2.SetActive(true);
			Btn2.transform.position = _btn2Pos;
		}
	}

	public void CloseButton()
	{
		if(Btn1 != null)
		{
			Btn1.SetActive(false);
			
		}
		
		if(Btn2 != null)
		{
			Btn2.SetActive(false);
		}
	}
	
	void SetupCardInfo(HeroConfig config )
	{
		CardMsLoad.Reset();
		CardMsLoad.Setup(config);
	}
	
	void Reset()
	{
		CardBMasktTweenAlpha.enabled = false;
		// The back returns to full opacity, so the next reveal starts from the card back.
		CardBMasktTweenAlpha.GetComponent<UITexture>().alpha = 1;
		HasRote = false;
		FinishRote = false;
		HasClick = false;
		// Identity rotation, so the back faces forward again.
		CardBMaskt.transform.rotation = Quaternion.identity;
		InsCardMsLoad.SetActive(false);
		Ef.SetActive(false);
		this.CardBMaskt.gameObject.SetActive(true);

		CloseButton();
		HasClickBtn = false;
	}
	
	public void AgainBtn()
	{
		if(_callback != null)_callback(this.gameObject);
	}
	
	public void CloseBtn()
	{
		Go_Close();	
	}
}
