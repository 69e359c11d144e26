/*
 * Forwards NGUI clicks to the assigned CollectionObjViewController with this button's configured
 * type.
 */
using UnityEngine;

public class CollectionObjBtn : MonoBehaviour
{
    public CollectionObjViewController collectionObjViewController;
    public CollectionObjBtnType collectionObjBtnType;

    void OnClick()
    {
        clicked();
    }

    void clicked()
    {
        collectionObjViewController.clicked(collectionObjBtnType);
    }
}
