/*
 * Once Init hands over a model, tilts it a little further each frame toward its direction of
 * travel, and destroys this object when it falls below a height of -0.5.
 */
using UnityEngine;

public class PlayerFallDown : MonoBehaviour {
    private bool b_Init = false;

    private GameObject go_PlayerModel;

    private float f_PlayerFallFactor = 2f;

	public void Init (GameObject model) {
        go_PlayerModel = model;
        b_Init = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (b_Init)
        {
            Vector3 t_v = Quaternion.AngleAxis(-go_PlayerModel.transform.eulerAngles.y, Vector3.up) * rigidbody.velocity;
            // A zero velocity normalizes to a zero vector, so a body at rest adds no tilt.
            t_v = t_v.normalized;
            go_PlayerModel.transform.eulerAngles = go_PlayerModel.transform.eulerAngles + new Vector3(t_v.z * f_PlayerFallFactor,0f, -t_v.x * f_PlayerFallFactor);

            if (transform.position.y < -0.5f)
            {
                Destroy(gameObject);
            }
        }
	}
}
