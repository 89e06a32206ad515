/*
 * Moves an object's local position linearly to a target over a set time, then removes itself.
 * IntialDropAnim adds the component if it is missing and restarts it from the current local
 * position. Calling it again mid-drop therefore starts a fresh drop from wherever the object is.
 */
using UnityEngine;
public class HumbugDropAnimation : MonoBehaviour {
    private Vector3 vec3_orig;
    private Vector3 vec3_target;
    private float currentTime=0.5f;
    private float f_delta;
    public static void IntialDropAnim(Transform  trans ,  Vector3 target ,float t=0.5f )
    {
        if (!trans.gameObject.GetComponent<HumbugDropAnimation>()) {
            trans.gameObject.AddComponent<HumbugDropAnimation>();
        }
        trans.gameObject.GetComponent<HumbugDropAnimation>().SetTarget(target,t );
    }
    public void SetTarget(Vector3 target,float t)
    {
        vec3_orig = transform.localPosition;
        vec3_target = target;
        currentTime = t;
        f_delta = 1 / t;
    }
    void Update()
    {
        if (currentTime > 0)
        {
            currentTime -= Time.deltaTime;
            // currentTime * f_delta falls from 1 toward 0. For example, with t 0.5, after 0.25
            // seconds the weight is 0.5 and the object sits halfway between the start and the
            // target.
            transform.localPosition = vec3_orig * currentTime * f_delta + vec3_target * (1 - currentTime  *  f_delta );
        }
        else
        {
            // Only this component is removed; the object stays at its last position.
            Destroy(this);
        }
    }
}
