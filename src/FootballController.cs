/*
 * A networked football. When the local player's character touches it, it reports its position and
 * velocity once and stops. It then waits for StartMoving to apply the synced kick. StartMoving
 * sets the velocity and slides the ball toward the sent position over f_FixUpTime seconds, on top
 * of physics. At Start the ball registers with LevelManager under i_Index. ReplaceToStartPosition
 * returns it to its spawn position and clears the goal lock that FootballGoalController sets.
 */
using UnityEngine;

public class FootballController : MonoBehaviour
{
    /// <summary>
    /// Holds the player id from the last applied kick, not a GameObject. FootballGoalController
    /// compares it with the local player's id.
    /// </summary>
    private int go_FinalKicker ;
    private Vector3 vec3_OirPosition;
    [HideInInspector ]
    public bool b_LockToGoal;
    public bool b_LockToSendMove=false;
    private Vector3 vec3_FixUpSpeed;
    private float f_FixUpTime = 0.5f;
    /// <summary>
    /// This starts at 0.5, so the first half second runs the fix-up with a zero speed and moves
    /// nothing.
    /// </summary>
    private float f_CurLeftFixUpTime = 0.5f;
    public int i_Index=1;
    void Start()
    {
        vec3_OirPosition = transform.position;
        SetIndexToLevelManager();
    }
    void Update()
    {
        if (f_CurLeftFixUpTime > 0)
        {
            transform.position += vec3_FixUpSpeed * Time.deltaTime;
            f_CurLeftFixUpTime -= Time.deltaTime;
        }
    }

    void OnCollisionEnter(Collision collision)
    {      
        if (collision.collider.tag == "Player")
        {
            // The lock stops repeat reports until StartMoving clears it, so only the first local
            // touch per kick is sent.
            if (!b_LockToSendMove && collision.collider.GetComponent<PlayerController3>().GetPlayerID() == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
            {
                b_LockToSendMove = true;
                FootballSync mdate = new FootballSync();
                mdate.id = i_Index;
                mdate.x = transform.position.x;
                mdate.z = transform.position.z;
                mdate.fx = rigidbody.velocity.x;
                mdate.fz = rigidbody.velocity.z;
                cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageFootballSync(mdate);
            }
            // The ball stops on any player contact, local or remote, and moves again when
            // StartMoving applies a synced velocity.
            rigidbody.velocity = Vector3.zero;
        }
    }
    private void SetIndexToLevelManager()
    {
        GameObject.Find("LevelManager").GetComponent<LevelManager>().SetFootball (this.gameObject,i_Index );
    }
    public void StartMoving(FootballSync data)
    {
        go_FinalKicker = data.pid;
        b_LockToSendMove = false; 
        this.transform.rigidbody.velocity =new Vector3 (data .fx,0,data .fz );
        // The gap to the sent position is spread over f_FixUpTime. For example, with the ball 1
        // unit short on x and f_FixUpTime 0.5, it gets 2 units per second on x for half a second.
        vec3_FixUpSpeed = (new Vector3(data.x, transform.position.y, data.z) - transform.position) / f_FixUpTime;
        f_CurLeftFixUpTime = f_FixUpTime;
        
    }

    public int GetFinallKickerId()
    {
        return go_FinalKicker;
    }
    public void ReplaceToStartPosition()
    {
        transform.position = vec3_OirPosition ;
        rigidbody.velocity = Vector3.zero;
        b_LockToGoal = false;
    }
    /// <summary>
    /// Sends the current position and velocity without touching b_LockToSendMove, so the ball's
    /// state can be reported at any time.
    /// </summary>
    public void ResetBallController()
    {
        FootballSync mdate = new FootballSync();
        mdate.id = i_Index;
        mdate.x = transform.position.x;
        mdate.z = transform.position.z;
        mdate.fx = this.transform.rigidbody.velocity.x;
        mdate.fz = this.transform.rigidbody.velocity.z;
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageFootballSync(mdate);
    }
}
