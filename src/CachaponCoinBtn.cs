/*
 * On each click, passes this button's coin type to the controller's insertCoin.
 */
using UnityEngine;
public class CachaponCoinBtn : MonoBehaviour {
    public CachaponController  cachaponController;
    public CachaponCoinType cachaponCoinType;
    
    private void OnClick(){
        clicked();
    }

    private void clicked() {
        cachaponController.insertCoin(cachaponCoinType);
    }

}
