/*
 * Base for step-by-step guides: Begin shows step 0 and Update calls StepShowing every frame; all
 * three virtual hooks are left empty here for derived classes.
 */
using UnityEngine;

public class NewGuideManager : MonoBehaviour {
    protected bool b_Init;
    protected bool b_Begin;
    protected int i_Step = 0;
    protected float f_LastTime;
	public virtual void Init(SinglePlayerController player,UI_NewGuide ui)
    {

    }

    void Start()
    {
        i_Step = 0;
    }

    void Update()
    {
        StepShowing();
    }

    public void Begin()
    {
        b_Begin = true;
        SetAndShowStep(0);
    }

    public virtual void SetAndShowStep(int i)
    {
        
    }

    public virtual void StepShowing()
    {
    }
}
