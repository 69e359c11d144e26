/*
 * Forwards NGUI's OnClick on this object to getCachaponViewController.clickedClose.
 */
using UnityEngine ;
public class GetCachponViewBtn : MonoBehaviour 
{
	public GetCachaponViewController getCachaponViewController ;

    private void OnClick()
    {
        clicked() ;
    }

    private void clicked()
    {
        getCachaponViewController.clickedClose() ;
    }
}
