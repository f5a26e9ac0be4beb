/*
 * Button that plays a brief DOTween shrink-and-return punch on every click, restoring the scale
 * recorded at Start first.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;

namespace renvono
{
    public class PopButton : Button
    {
        Tweener tweener;
        Vector3 orgSize;

        protected override void Start()
        {
            base.Start();
            orgSize = transform.localScale;

            onClick.AddListener(()=> {
                // Killing a running punch leaves the scale mid-animation, so it is reset to
                // orgSize; otherwise rapid clicks would drift the size.
                if (tweener != null) {
                    tweener.Kill();
                    tweener = null;
                    transform.localScale = orgSize;
                }

                // A unit scale dips toward 0.8 and returns over 0.2 seconds.
                tweener = transform.DOPunchScale(Vector3.one * -0.2f, 0.2f, 1, 1f)
                    .SetEase(Ease.OutExpo);
            });
        }
    }
}
