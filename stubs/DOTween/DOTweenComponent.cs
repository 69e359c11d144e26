// Stand-in for DOTween's hidden DOTweenComponent: the object, kept across scenes, that plays the tweens each frame.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent instance;

        internal static void Create()
        {
            if (instance != null) return;
            GameObject go = new GameObject("[DOTween]");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<DOTweenComponent>();
        }

        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }

        /// <summary>
        /// Tweens die with the object that plays them.
        /// </summary>
        void OnDestroy()
        {
            if (instance == this) instance = null;
            DOTween.tweens.Clear();
        }
    }
}
