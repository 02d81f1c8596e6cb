/*
 * Drives the card reveal on the fight result screen. Whenever one of the three result panels
 * reports its animation finished, the player's card collection is fetched into CardsCollection.
 * CalcShowCard picks the panels' heroes that are new to that collection or of quality 9, and
 * ShowOneCard then shows them one per call with a short scale pop, advancing ShowIndex.
 * PlayCardAward separately reveals the small drop cards on the normal-win panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FightResultAnim : MonoBehaviour {
		public GameObject CardMsLoad_go;
		public GameObject PingJia;
		public GameObject CardMsLoadAuto_go;
		public GameObject GetAwardBtn;
		public GameObject Suipian;

		public FightResultNormalWin FightResultNormalWin;
		public FightResultBossWin FightResultBossWin;
		public FightResultBossFail FightResultBossFail;

		public DropCardsManager DropCardsManager;
	
		/// <summary>
		/// Position of the next hero in showHeroList for ShowOneCard; CalcShowCard resets it to
		/// zero.
		/// </summary>
		private int ShowIndex;
		private List<HeroConfig> showHeroList = new List<HeroConfig>();
		private List<CardItemConfig> CardsCollection = new List<CardItemConfig>();
	
		
		void Awake()
		{
				if(FightResultNormalWin != null){
						// Go is subscribed only for the panels that are assigned, so an unassigned
						// panel never triggers the fetch.
						FightResultNormalWin.OnFinishAnimation += Go;
				}
				if(FightResultBossWin != null){
						FightResultBossWin.OnFinishAnimation += Go;
				}
				if(FightResultBossFail != null){
						FightResultBossFail.OnFinishAnimation += Go;
				}
		}
	
		void Go()
		{
				GetCardsColletion();
		}

		public void Test(){
				LeanTween.value(this.gameObject, ScanleCard, 0.8f, 1.0f, 0.1f).setOnComplete(ReturnScanle);
		}

		public void PlayCardAward(int herocount){
				if(herocount == 0 && DataSource.DropFragment.Count == 0){
						return;
				}
				// One coroutine per hero plus fragment; all start together, so each reveal waits
				// the same 0.4 seconds rather than following one another.
				for(int index = 0; index < herocount + DataSource.DropFragment.Count; index++){
						StartCoroutine(ShowALittleCard(index));
				}
		}

		IEnumerator ShowALittleCard(int nIndex)
		{
				// Indices above 5 are clamped, so with eight drops the last three all activate
				// card 5 again.
				if(nIndex > 5)
						nIndex = 5;
				yield return new WaitForSeconds(0.4f);
				if(FightResultNormalWin != null){
						FightResultNormalWin.DropCardsManager.Cards[nIndex].gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(1f);
		}
	
		void ScanleCard(float fScanle){
				CardMsLoadAuto_go.transform.localScale = new Vector3(fScanle, fScanle, 0);
		}
	
		public void ShowOneCard(){
				// When the list is empty or exhausted, the card view and award button are hidden
				// instead of showing anything.
				if(showHeroList.Count <= 0 || ShowIndex >= showHeroList.Count){
						if(CardMsLoadAuto_go)
								CardMsLoadAuto_go.SetActive(false);
						if(GetAwardBtn)
								GetAwardBtn.SetActive(false);
						return;
				}
				HeroConfig hero = showHeroList[ShowIndex];
				ShowIndex += 1;
	
				CardMsLoadAuto_go.SetActive(true);
				CardMsLoad cardLoad = CardMsLoadAuto_go.GetComponent<CardMsLoad>();
				cardLoad.Setup(hero, true);
				// The card grows from 0.6 to 1.0 in 0.1 seconds, then ReturnScanle shrinks it to
				// 0.8 and shows the award button.
				LeanTween.value(this.gameObject, ScanleCard, 0.6f, 1.0f, 0.1f).setOnComplete(ReturnScanle);
			
		}
	
		void ReturnScanle(){
				LeanTween.value(this.gameObject, ScanleCard, 1.0f, 0.8f, 0.1f);
				GetAwardBtn.SetActive(true);
				
		}
	
	
		void GetCardsColletion()
		{
				CardsCollection.Clear();
				// Cards are appended in the reply callback, so CardsCollection fills only once the
				// reply arrives; CheckCardIsNew sees whatever has arrived by the time it runs.
				Cmds1.GetCardCollection((CardCollectionConfig list) =>
				                       {
						foreach(CardItemConfig item in list.Cards)
						{
								CardsCollection.Add(item);
						}
				}, null);
				
		}
	
		void CalcShowCard(){
				ShowIndex = 0;
				showHeroList.Clear();
				if(FightResultNormalWin != null){
						for(int index = 0; index < FightResultNormalWin.heros.Count; index++){
								HeroConfig heroItem = FightResultNormalWin.heros[index];
								if(CheckCardIsNew(heroItem) || CheckCardIsHighLevel(heroItem))
										showHeroList.Add(heroItem);
						}
				}
				if(FightResultBossWin != null){
						for(int index = 0; index < FightResultBossWin.heros.Count; index++){
								HeroConfig heroItem = FightResultBossWin.heros[index];
								if(CheckCardIsNew(heroItem) || CheckCardIsHighLevel(heroItem))
										showHeroList.Add(heroItem);
						}
				}
				if(FightResultBossFail != null){
						for(int index = 0; index < FightResultBossFail.heros.Count; index++){
								HeroConfig heroItem = FightResultBossFail.heros[index];
								if(CheckCardIsNew(heroItem) || CheckCardIsHighLevel(heroItem))
										showHeroList.Add(heroItem);
						}
				}
				ShowOneCard();
		}
	
		bool CheckCardIsNew(HeroConfig hero)
		{
				bool bNew = false;
				foreach(CardItemConfig cardData in CardsCollection)
				{
						// A collection entry matches when the name agrees and its quality, mapped
						// through DataSource.GetImageInfo, equals the hero's current quality as
						// text.
						if(cardData.Name == hero.Name && DataSource.GetImageInfo(cardData.Quality) == hero.lvData[hero.CurrQualityIndex].Quality.ToString()){
								// Any matching entry whose CardSeen is not 2 marks the hero as
								// new; if nothing matches, the hero is not new.
								if (cardData.CardSeen != 2)
								{
										bNew = true;
										break;
								}
						}
				}
				return bNew;
		}
	
		bool CheckCardIsHighLevel(HeroConfig hero)
		{
				if(hero.lvData[hero.CurrQualityIndex].Quality == 9){
						return true;
				}else{
						return false;
				}
		}
	
		void OnAlphaValue(float fValue)
		{
				UISprite spIcon = CardMsLoad_go.GetComponent<UISprite>();
				Color c = spIcon.color;
				c.a = fValue;
				spIcon.color = c;
		}

}
