using UnityEngine;

public class Click : MonoBehaviour {
		public FightResultAnim fightResultAnim;
	
		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
		
		}
	
		public void MyClick(){
				gameObject.SetActive(false);
		}
}
