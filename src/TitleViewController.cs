using UnityEngine;

/// <summary>
/// Sits on the collection book's view and follows it: the title view counts as open while the book
/// is open.
/// </summary>
public class TitleViewController : MonoBehaviour
{
    private static TitleViewController _Instance;

    public CollectionViewController collectionViewController;

    void Awake()
    {
        if (FindObjectsOfType(typeof(TitleViewController)).Length > 1)
        {
            Debug.LogWarning("Duplicated TitleViewController");
            DestroyImmediate(this);
            return;
        }

        _Instance = this;
    }

    public static TitleViewController GetInstance()
    {
        return _Instance;
    }

    public bool isInTitleView()
    {
        return collectionViewController.IsInCollectionBook();
    }
}
