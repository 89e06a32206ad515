/*
 * Runs a three-phase notice animation on this object. It slides between two local positions over a
 * given time, holds for five seconds, fades the panel out over two seconds, then deactivates
 * itself. PlayAnimMove starts the first phase with the panel fully visible. Update moves through
 * the phases using one shared countdown.
 */
using UnityEngine;

public class UI_StarLevelMentionAnim : MonoBehaviour
{
    public UIPanel panel;

    private float f_moveTime = 0;
    private float f_currentCountDownTime = 0.0f;
    private int i_AnimState = 0;

    private Vector3 ve3_from = Vector3.zero, ve3_to = Vector3.zero;

    public void PlayAnimMove(Vector3 vec3From, Vector3 vec3To, float f_time)
    {
        ve3_from = vec3From;
        ve3_to = vec3To;
        i_AnimState = 0;
        f_moveTime = f_currentCountDownTime = f_time;

        panel.alpha = 1.0f;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (f_currentCountDownTime > 0)
        {
            f_currentCountDownTime -= Time.deltaTime;
            switch (i_AnimState)
            {
                case 0:
                    // Remaining time over total time goes from 1 to 0, so the object moves from
                    // ve3_from to ve3_to. A negative last step clamps to ve3_to.
                    transform.localPosition = Vector3.Lerp(ve3_to, ve3_from, f_currentCountDownTime / f_moveTime);

                    break;
                case 1:

                    break;
                case 2:
                    // A countdown from 2 to 0 fades the alpha from 1 to 0.
                    panel.alpha = f_currentCountDownTime / 2.0f;
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (i_AnimState)
            {
                case 0:
                    i_AnimState = 1;
                    f_currentCountDownTime = 5.0f;

                    break;
                case 1:
                    i_AnimState = 2;
                    f_currentCountDownTime = 2.0f;

                    break;
                case 2:
                    // Returns to the first phase before deactivating.
                    i_AnimState = 0;
                    f_currentCountDownTime = f_moveTime;
                    gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }
    }
}
