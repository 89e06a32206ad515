/*
 * Makes a list of objects flash for four seconds after Start. It calls
 * cls_ChangeShader.ChangeShader with mode 2 on them, then swings their material alpha between
 * about 0.1 and 1. After that it calls mode 3 and removes itself. Init must receive a non-empty
 * list for flashing to begin; otherwise only the timed removal runs.
 */
using UnityEngine;
using System.Collections;

public class Effect_Flashing : MonoBehaviour {

    private bool b_Init = false;

    private bool b_Increase = false;

    private float f_FlashingTotalTime = 4.0f;
    private float f_FlashingTime = 0.5f;
    private ArrayList list_GOs = new ArrayList();
    private float f_MaxAlpha = 1.0f;
    private float f_MinAlpha = 0.1f;

    private float f_CurAlpha = 1.0f;
    void Start()
    {
        Invoke("RemoveComponent", f_FlashingTotalTime);
    }

    public void Init(ArrayList gos)
    {
        if (gos.Count > 0)
        {
            // The caller's list is kept by reference and is not copied.
            list_GOs = gos;
            for (int i = 0; i < list_GOs.Count; i++)
            {
                cls_ChangeShader.ChangeShader((GameObject)list_GOs[i], 2, 1.0f);
            }
            b_Init = true;
        }
    }

    void Update()
    {
        if (b_Init)
        {
            if (b_Increase)//增加白度
            {
                // Alpha changes by 2 per second, so a full 0.9 sweep takes about 0.45 s. It starts
                // at 1 and goes down first.
                f_CurAlpha += Time.deltaTime / f_FlashingTime;
            }
            else//减少
            {
                f_CurAlpha -= Time.deltaTime / f_FlashingTime;
            }

            // When alpha leaves the range, only the direction flips. That frame's alpha is not
            // applied, and the next frames bring it back inside.
            if (f_CurAlpha > f_MaxAlpha || f_CurAlpha < f_MinAlpha)
            {
                b_Increase = !b_Increase;
            }
            else
            {
                for (int i = 0; i < list_GOs.Count; i++)
                {
                    cls_ChangeShader.ChangeMaterialsAlpha((GameObject)list_GOs[i], f_CurAlpha);
                }
            }

        }
    }

    void RemoveComponent()
    {
        if (list_GOs.Count > 0)
        {
            for (int i = 0; i < list_GOs.Count; i++)
            {
                cls_ChangeShader.ChangeShader((GameObject)list_GOs[i], 3, 1.0f);
            }
        }
        Destroy(this);
    }

}
