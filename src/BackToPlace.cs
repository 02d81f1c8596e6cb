/*
 * Both public methods return to the UI level and clear openLastView first. Once the level has
 * loaded, the callback given to LoadUILevel sends a PureMVC notification. That notification opens
 * either the character view or the store on its GetCard tab.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class BackToPlace : MonoBehaviour 
{
   public void ToChouQU()
   {
        // The flag is set before LoadUILevel starts, so it is already false by the time the load
        // callback runs.
        SceneControl.Instance.openLastView = false;
        SceneControl.Instance.LoadUILevel(new SceneControl.LoadLevelCallBack(CallBackToChouKa));
   }
   public void ToQianghua()
   {
       SceneControl.Instance.openLastView = false;
       SceneControl.Instance.LoadUILevel(new SceneControl.LoadLevelCallBack(CallBackToQiangHua));
   }
   void CallBackToQiangHua()
   {
       Facade.Instance.SendNotification("OPEN_CHARACTAR");
   }
   void CallBackToChouKa()
   {
       Facade.Instance.SendNotification("OPEN_STORE", StoreView.Tab.GetCard);
   }
}
