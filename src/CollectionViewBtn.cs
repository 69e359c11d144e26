/*
 * Forwards NGUI clicks to the assigned CollectionViewController with this button's
 * CollectionBtnType.
 */
using UnityEngine;

public class CollectionViewBtn : MonoBehaviour {

    public CollectionViewController collectionViewController;
    public CollectionBtnType collectionBtnType;

    void OnClick()
    {
        clicked();
    }

    void clicked()
    {
        collectionViewController.clicked(collectionBtnType);
    }
}
