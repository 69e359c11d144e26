/*
 * Plays the ballCollide one-shot sound through AudioSet each time this object's 2D collider starts
 * a collision; the listener hooks that Start and OnDestroy call are empty.
 */
using UnityEngine ;

using Elixis;

using DG;
using DG.Tweening;

public class Ball : MonoBehaviour 
{
    private void OnCollisionEnter2D(Collision2D coll) 
    {
        AudioSet.PlayOneShot("ballCollide") ;
    }
    public void addListeners()
    {
    }
    public void removeListeners()
    {
    }
    private void Awake()
    {
    }
    private void Start () 
    {
        addListeners() ;
    }
    private void OnDestroy()
    {
        removeListeners() ;
    }
    
    // Update is called once per frame
    void Update () 
    {
    }

    [ContextMenu("Debug")]
    private void d_debug()
    {
    }
}
