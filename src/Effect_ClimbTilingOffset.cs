/*
 * Plays a sprite-sheet animation by scaling the main texture to one cell of a ColumnsNum by RowNum
 * grid. Every f_ChangeTime seconds it moves the offset to another cell, either in reading order or
 * at random. Start shows the first cell and Update advances it. Both use the same offset formula,
 * so the two must be changed together.
 */
using UnityEngine;

public class Effect_ClimbTilingOffset : MonoBehaviour
{
    public bool b_Random;
    public int ColumnsNum = 1;
    public int RowNum = 1;
    public bool b_Order = true;
    public float f_ChangeTime = 0.3f;
    private float f_CurTime = 0.0f;

    private int i_CurX = 0;
    private int i_CurY = 0;
    // Use this for initialization
    void Start()
    {
        // Counts below 1 pause the editor through Debug.Break, because the scale and offsets below
        // divide by them.
        if (ColumnsNum < 1 || RowNum < 1)
        {
            Debug.Break();
        }
        renderer.material.mainTextureScale = new Vector2(1.0f / ColumnsNum, 1.0f / RowNum);
        if (!b_Order)
        {
            renderer.material.mainTextureOffset = new Vector2((float)i_CurX / (float)ColumnsNum, (float)i_CurY / (float)RowNum);
        }
        else
        {
            // With b_Order the row index is flipped so that row 0 is the top of the texture. E.g.
            // RowNum 2 and i_CurY 0 give a V offset of (2-1-0)/2 = 0.5.
            renderer.material.mainTextureOffset = new Vector2((float)i_CurX / (float)ColumnsNum, (float)(RowNum - 1 - i_CurY) / (float)RowNum);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // A change time of zero turns cell switching off.
        if (f_ChangeTime != 0)
        {
            f_CurTime += Time.deltaTime;
            if (f_CurTime > f_ChangeTime)
            {
                if (!b_Random)
                {
                    // Order is left to right, then down a row, wrapping from the last cell back to
                    // 0,0.
                    if (i_CurX < ColumnsNum - 1)
                    {
                        i_CurX++;
                    }
                    else if (i_CurY < RowNum - 1)
                    {
                        i_CurX = 0;
                        i_CurY++;
                    }
                    else
                    {
                        i_CurY = 0;
                        i_CurX = 0;
                    }
                }
                else
                {
                    // Any cell may be picked, including the current one again.
                    i_CurX = Random.Range(0, ColumnsNum);
                    i_CurY = Random.Range(0, RowNum);
                }

                if (!b_Order)
                {
                    renderer.material.mainTextureOffset = new Vector2((float)i_CurX / (float)ColumnsNum, (float)i_CurY / (float)RowNum);
                }
                else
                {
                    renderer.material.mainTextureOffset = new Vector2((float)i_CurX / (float)ColumnsNum, (float)(RowNum - 1 - i_CurY) / (float)RowNum);
                }
                // The timer is reset rather than reduced, so time beyond f_ChangeTime is dropped.
                f_CurTime = 0;
            }
        }
    }
}
