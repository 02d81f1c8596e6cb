/*
 * Opens the detail view for one clicked drop card, filling it with either the dropped fragments or
 * the hero at slot nIndex, then fades its background texture in.
 */
using UnityEngine;

public class FightResultCardClick : MonoBehaviour {

		public GameObject CardMsLoad_go;
		public FightResultNormalWin FightResultNormalWin;
		public FightResultBossWin FightResultBossWin;
		public FightResultBossFail FightResultBossFail;
		//0 ~ 5
		public int nIndex;
	
		//是否是碎片
		public bool BSuipian;
		public int SuipianNum;
	
		public void OnClick_OpenCard()
		{
				CardMsLoad_go.SetActive(true);
				CardMsLoad cardLoad = CardMsLoad_go.GetComponent<CardMsLoad>();
				if(BSuipian){
						cardLoad.SetSuipian(DataSource.DropFragment, SuipianNum);
						cardLoad.SuipianEnable(true);
				}else{
						cardLoad.SuipianEnable(false);
						// Each assigned panel that has a hero at nIndex calls Setup, so if several
						// qualify the last one checked, the boss-win panel, decides the hero
						// shown.
						if(FightResultNormalWin != null){
								if(FightResultNormalWin.heros.Count > nIndex){
										cardLoad.Setup(FightResultNormalWin.heros[nIndex], true);
								}
						}
						if(FightResultBossFail != null){
								if(FightResultBossFail.heros.Count > nIndex){
										cardLoad.Setup(FightResultBossFail.heros[nIndex], true);
								}
						}
						if(FightResultBossWin != null){
								if(FightResultBossWin.heros.Count > nIndex){
										cardLoad.Setup(FightResultBossWin.heros[nIndex], true);
								}
						}
				}
				// The background alpha eases from 0 to 1 over two seconds.
				LeanTween.value(gameObject, OnAlphaValue, 0f, 1.0f, 2.0f).setEase(LeanTweenType.easeInOutQuart);
		}
	
		void OnAlphaValue(float fValue)
		{
				UITexture bkimage = CardMsLoad_go.GetComponent<UITexture>();
				bkimage.alpha = fValue;
		}

}
