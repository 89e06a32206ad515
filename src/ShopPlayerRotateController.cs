/*
 * Spins this shop model about the vertical axis. On phones a touch drag turns it, and elsewhere a
 * mouse drag does, but only while a ray from the parent's camera hits an object with this object's
 * name. Holding the mouse over objects tagged ButtonLeftRotation or ButtonRightRotation also spins
 * it at a fixed rate, and both checks run every frame.
 */
using UnityEngine;

public class ShopPlayerRotateController : MonoBehaviour {
    private Vector3 lastFrameMousePosition;
    private Camera mCamera;

    private float moveSpeed = 20f;

	// Use this for initialization
	void Start () {
        // The camera is taken from the parent, so this object must sit under an object that has
        // one.
        mCamera = transform.parent.camera;
	}
	
	// Update is called once per frame
	void Update () {
        PlayerRotate();
        CheckRotationButton();
	}

    private void CheckRotationButton()
    {
        if (Input.GetMouseButton(0))
        {
            RaycastHit t_hit;
            Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out t_hit, 500f))
            {
                if (t_hit.transform.tag == "ButtonLeftRotation")
                {
                    // The button spin runs at moveSpeed * 15 = 300 degrees per second, about 5
                    // degrees a frame at 60 fps; the left button uses the negative angle.
                    transform.Rotate(Vector3.down, -Time.deltaTime * moveSpeed * 15f);
                }
                if (t_hit.transform.tag == "ButtonRightRotation")
                {
                    transform.Rotate(Vector3.down, Time.deltaTime * moveSpeed * 15f);
                }
            }
        }
    }


    private void PlayerRotate()
    {
        
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // GetTouch(0) needs at least one active touch, so the frame ends here when there is
            // none.
            if (Input.touchCount == 0)
            {
                return;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (CheckIsInControl())
                {
                    // The angle is the finger's horizontal move since the last frame, scaled by
                    // moveSpeed and frame time: a 10-pixel move over 0.02 s gives 20 * 0.02 * 10 =
                    // 4 degrees.
                    transform.Rotate(Vector3.down, Time.deltaTime * moveSpeed * Input.GetTouch(0).deltaPosition.x);
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The press frame only records where the drag starts, so the first held frame
                // measures its move from there.
                lastFrameMousePosition = Input.mousePosition;
            }
            else if (Input.GetMouseButton(0))
            {
                if (CheckIsInControl())
                {
                    transform.Rotate(Vector3.down, Time.deltaTime * moveSpeed * (Input.mousePosition.x - lastFrameMousePosition.x));
                    lastFrameMousePosition = Input.mousePosition;
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the held mouse or a moving first touch casts a ray, within 500 units, onto
    /// an object whose name matches this one; names are compared, not object references.
    /// </summary>
    private bool CheckIsInControl()
    {
        bool t_Bool = false;


        if(Input.GetMouseButton(0))
        {
            RaycastHit t_hit;
            Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(ray, out t_hit, 500f))
            {
                if(t_hit.transform.name == this.name)
                {
                    t_Bool = true;
                }
            }
        }
        if (Input.touchCount > 0)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                RaycastHit t_hit;
                Ray ray = mCamera.ScreenPointToRay(Input.GetTouch(0).position);
                if (Physics.Raycast(ray, out t_hit, 500f))
                {
                    if (t_hit.transform.name == this.name)
                    {
                        t_Bool = true;
                    }
                }
            }
        }
        return t_Bool;
    }


}
