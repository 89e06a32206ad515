/*
 * After Beign is called, scales m_Target through the factors in f_To, relative to its starting
 * scale. It spends f_ScaleTime[i] seconds going from f_To[i] to f_To[i+1], then stops and rewinds
 * to the first step. f_To needs at least two entries and f_ScaleTime one fewer.
 */
using UnityEngine;

public class Effect_Scaling : MonoBehaviour {
    public float[]	f_To;
	public float[]	f_ScaleTime;
    public GameObject m_Target;
    private Vector3 org_TargetSclae;
    private float f_CurScale = 1;
    private int i_CurToStatus;
    private bool[] f_To_Status;
    private float f_CurTime;
    private bool b_Begin;

    // Use this for initialization
    void Start() {
        i_CurToStatus = 0;
        f_CurScale = f_To[0];

        f_To_Status = new bool[f_To.Length];
        for (int i = 0; i < f_To.Length; i++)
        {
            f_To_Status[i] = false;
        }


        org_TargetSclae = m_Target.transform.localScale;
    }

    // Update is called once per frame
    void Update() {
        if (b_Begin)
        {
            // Exact comparison works because Lerp returns the target itself once the segment time
            // is used up. Example: f_To {1, 2, 1} with times {0.5, 0.5} grows to 2, then returns
            // to 1 over about a second.
            if (f_CurScale != f_To[i_CurToStatus + 1])
            {
                f_CurTime += Time.deltaTime;
                f_CurScale = Lerp(f_To[i_CurToStatus], f_To[i_CurToStatus + 1], f_CurTime, f_ScaleTime[i_CurToStatus]);
                m_Target.transform.localScale = org_TargetSclae * f_CurScale;
            }
            else
            {
                i_CurToStatus++;
                f_CurTime = 0;
                f_CurScale = f_To[i_CurToStatus];
            }

            if (i_CurToStatus == f_To.Length - 1)
            {
                i_CurToStatus = 0;
                b_Begin = false;
            }
        }
    }

    float Lerp(float from, float to, float cur, float total)
    {
        if (cur > total)
        {
            return to;
        }
        else
        {
            return from + (to - from) * (cur / total);
        }
    }

    public void Beign()
    {
        b_Begin = true;
    }
}
