/*
 * The award button: each click asks FightResultAnim for the next card, and while it is active the
 * drop cards' colliders are disabled so they cannot be clicked.
 */
using UnityEngine;

public class LingquBtn : MonoBehaviour {
		public FightResultAnim fResultAnim;
		public DropCardsManager DropCardsManager;
	
		public void OnClickLingQu()
		{
				fResultAnim.ShowOneCard();
		}
	
		void OnEnable()
		{
				foreach(DropCardItem go in DropCardsManager.Cards){
						go.GetComponent<BoxCollider>().enabled = false;
				}
		}
	
		void OnDisable()
		{
				foreach(DropCardItem go in DropCardsManager.Cards){
						go.GetComponent<BoxCollider>().enabled = true;
				}
		}
}
