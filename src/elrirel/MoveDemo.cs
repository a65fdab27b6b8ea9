/*
 * Moves the object up or down with the mouse wheel: scrolling forward lowers it while y ≥ 0,
 * scrolling back raises it while y ≤ 297.5.
 */
using UnityEngine;
namespace elrirel
{
    public class MoveDemo : MonoBehaviour
    {

        public float _scrollSpeed;//滑动速度
        void Update()
        {
            float scroll = Input.GetAxis("Mouse ScrollWheel");//摄影机滑动
            if ((transform.position.y >= 0 && Mathf.Sign(scroll) == 1) || (transform.position.y <= 297.5f && Mathf.Sign(scroll) == -1))
            {
                transform.Translate(0, -scroll * _scrollSpeed, 0);
            }

        }
    }
}
