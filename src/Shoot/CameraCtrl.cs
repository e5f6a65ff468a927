/*
 * Listens for CAMERA_SHAKE and CAMERA_PUNCH and plays a DOTween shake or punch on the camera. When
 * the tween finishes, CameraReset puts the camera back at (0, 0, -10).
 */
using DG.Tweening;
using UnityEngine;

namespace Shoot
{
    public class CameraCtrl : MonoBehaviour, IListener
    {
        // Start is called before the first frame update
        void Start()
        {
            EventManager.Instance.AddListener(EVENT_TYPE.CAMERA_PUNCH, this);
            EventManager.Instance.AddListener(EVENT_TYPE.CAMERA_SHAKE, this);
        }

        public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
        {
            switch (eventType)
            {
                case EVENT_TYPE.CAMERA_SHAKE:
                {
                    // Shakes for 0.5 s with strength 0.1 and vibrato 20, fading out, and resets
                    // after each completed loop.
                    transform.DOShakePosition(0.5f, 0.1f, 20, 90, false, true).OnStepComplete(CameraReset);
                    break;
                }
                case EVENT_TYPE.CAMERA_PUNCH:
                {
                    // Punches 0.15 upward for 0.4 s with 12 vibrations and resets when it ends.
                    transform.DOPunchPosition(new Vector3(0, 0.15f, 0), 0.4f, 12, 1).SetEase(Ease.InOutBounce).OnComplete(CameraReset);
                    break;
                }
                default:
                    break;
            }
        }

        public void CameraReset()
        {
            // The two tweens are started first, and then the position is set directly. The camera
            // therefore lands on the origin at once, with z kept at -10.
            transform.DOMoveX(0, 0.2f).SetEase(Ease.InSine);
            transform.DOMoveY(0, 0.2f).SetEase(Ease.InSine);
            transform.position = new Vector3(0, 0, -10);
        }
    }

}
