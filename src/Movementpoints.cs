/*
 * Drives this object around a closed loop of eight waypoints, pointa through pointh, turning and
 * moving toward whichever one is current each frame. The current target is held in the pA to pH
 * flags. Update first steers toward the first flagged point, then tests arrival against every
 * point. On arrival it clears all flags and raises the next one, with pointh handing back to
 * pointa. A static Instance exposes the component to other scripts, and the public movement flag
 * pauses steering without stopping the arrival checks.
 */
using UnityEngine;

public class Movementpoints : MonoBehaviour {
    /// <summary>
    /// Backing field for Instance; Awake overwrites it, so with several copies in a scene the last
    /// one to wake is the one returned.
    /// </summary>
    static Movementpoints instance;
    public float Timer;
    public GameObject  pointa;
    public GameObject  pointb;
    public GameObject  pointc;
    public GameObject  pointd;
    public GameObject  pointe;
    public GameObject  pointf;
    public GameObject  pointg;
    public GameObject  pointh;
    /// <summary>
    /// One flag per waypoint; every arrival block in Update writes all eight, leaving exactly one
    /// true after any switch, and pA starts the loop at pointa.
    /// </summary>
    public bool pA = true;
    public bool pB;
    public bool pC;
    public bool pD;
    public bool pE;
    public bool pF;
    public bool pG;
    public bool pH;
   
    public float smooth = 2.0f;
    /// <summary>
    /// Units per second passed to MoveTowards; at speed 10 and a 0.02 s frame the object advances
    /// at most 0.2 units that frame.
    /// </summary>
    public float speed;

    public bool gameOverBool;
    public bool hitdone;
    /// <summary>
    /// While true, every steering branch in Update is skipped, so the object holds its position and
    /// rotation, but the arrival checks below still run.
    /// </summary>
    public bool movement;
    Animator anim;


    public static Movementpoints Instance {

        get {
            return instance;
        }
    }

    /// <summary>
    /// Awake runs before any Start, so other scripts can read Instance from their own Start.
    /// </summary>
    private void Awake()
    {
        
        instance = this;    
    }



    /// <summary>
    /// Caches the Animator and sets pA again so the loop begins at pointa even if the inspector
    /// left it cleared.
    /// </summary>
    void Start () {

        anim = gameObject.GetComponent<Animator>();
         pA=true;

    }
	
	// Update is called once per frame
	void Update () {

        // The else-if chain moves toward only the first flagged point, so if several flags were
        // ever true the earliest letter wins. Rotation eases toward the target by Slerp with t =
        // deltaTime × 2 (about 0.033 at 60 fps), so turning slows as the gap closes, while
        // MoveTowards closes distance at a constant rate and never overshoots.
        if (pA && !movement) {

            Vector3 relativePos = pointa.transform.position;

            // the second argument, upwards, defaults to Vector3.up


           Quaternion rotation = Quaternion.LookRotation(relativePos - transform.position,Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2);
            // Movement follows the straight line to the target including y, so the object climbs
            // or drops to the waypoint's height even though arrival ignores height.
            transform.position = Vector3.MoveTowards(transform.position, pointa.transform.position, Time.deltaTime * speed);

        }

       else if (pB && !movement)
        {
            // Same steering as the pointa branch, aimed at pointb; each leg uses identical turn
            // and move rates.
            Vector3 relativePos = pointb.transform.position;

            // the second argument, upwards, defaults to Vector3.up


            Quaternion rotation = Quaternion.LookRotation(relativePos - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2);
            transform.position = Vector3.MoveTowards(transform.position, pointb.transform.position, Time.deltaTime * speed);

        }
        else if (pC && !movement)
        {
            // Leg toward pointc, entered once the pointb arrival block has raised pC.
            Vector3 relativePos = pointc.transform.position;

            // the second argument, upwards, defaults to Vector3.up


            Quaternion rotation = Quaternion.LookRotation(relativePos - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2);
            transform.position = Vector3.MoveTowards(transform.position, pointc.transform.position, Time.deltaTime * speed);

        }
        else if (pD && !movement)
        {
            // Leg toward pointd; the turn factor here matches the other legs.
            Vector3 relativePos = pointd.transform.position;

            // the second argument, upwards, defaults to Vector3.up


            Quaternion rotation = Quaternion.LookRotation(relativePos - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime *2);
            transform.position = Vector3.MoveTowards(transform.position, pointd.transform.position, Time.deltaTime * speed);


        }
        else if (pE && !movement)
        {
            // Leg toward pointe.
            Vector3 relativePos = pointe.transform.position;

            // the second argument, upwards, defaults to Vector3.up


            Quaternion rotation = Quaternion.LookRotation(relativePos - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2);
            transform.position = Vector3.MoveTowards(transform.position, pointe.transform.position, Time.deltaTime * speed);

        }
        else if (pF && !movement)
        {
            // Leg toward pointf.
            Vector3 relativePos = pointf.transform.position;

            // the second argument, upwards, defaults to Vector3.up


            Quaternion rotation = Quaternion.LookRotation(relativePos - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2);
            transform.position = Vector3.MoveTowards(transform.position, pointf.transform.position, Time.deltaTime * speed);


        }
        else if (pG && !movement)
        {
            // Leg toward pointg.
            Vector3 relativePos = pointg.transform.position;

            // the second argument, upwards, defaults to Vector3.up


            Quaternion rotation = Quaternion.LookRotation(relativePos - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2);
            transform.position = Vector3.MoveTowards(transform.position, pointg.transform.position, Time.deltaTime * speed);


        }
        else if (pH && !movement)
        {
            // Final leg toward pointh, after which the arrival check sends the object back to
            // pointa.
            Vector3 relativePos = pointh.transform.position;

            // the second argument, upwards, defaults to Vector3.up


            Quaternion rotation = Quaternion.LookRotation(relativePos - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2);
            transform.position = Vector3.MoveTowards(transform.position, pointh.transform.position, Time.deltaTime * speed);


        }






        // Arrival test for pointa: a 2 × 2 square in x and z centred on the point, inclusive at
        // the edges, with height ignored. Example: pointa at (5, 0, 3) and this object at (5.8, 4,
        // 2.1) passes, since 0.8 ≤ 1 and 0.9 ≤ 1, and the target switches to pointb. The switch
        // happens as soon as the object is within a unit, so it never has to reach the point
        // exactly.
        if (transform.position.x<=pointa.transform.position.x+1 && transform.position.x >= pointa.transform.position.x - 1) 
        {

            if(transform.position.z <= pointa.transform.position.z + 1 && transform.position.z >= pointa.transform.position.z - 1)
            {

                // All eight flags are written so no earlier target stays raised alongside the new
                // one.
                pB = true;
                pA = false;
                pC = false;
                pD = false;
                pE = false;
                pF = false;
                pG = false;
                pH = false;
            }

        }
        // These blocks run in sequence within one frame and do not look at the current target.
        // Being near any waypoint sets the target to that waypoint's successor, and if two
        // waypoints lie within a unit of each other, a later block overwrites the switch an
        // earlier one just made.
        if (transform.position.x <= pointb.transform.position.x + 1 && transform.position.x >= pointb.transform.position.x - 1)
        {

            if (transform.position.z <= pointb.transform.position.z + 1 && transform.position.z >= pointb.transform.position.z - 1)
            {

                pB = false;
                pA = false;
                pC = true;
                pD = false;
                pE = false;
                pF = false;
                pG = false;
                pH = false;
            }

        }

        // Near pointc, the target moves on to pointd.
        if (transform.position.x <= pointc.transform.position.x + 1 && transform.position.x >= pointc.transform.position.x - 1)
        {

            if (transform.position.z <= pointc.transform.position.z + 1 && transform.position.z >= pointc.transform.position.z - 1)
            {

                pB = false;
                pA = false;
                pC = false;
                pD = true;
                pE = false;
                pF = false;
                pG = false;
                pH = false;
            }

        }
        // Near pointd, the target moves on to pointe.
        if (transform.position.x <= pointd.transform.position.x + 1 && transform.position.x >= pointd.transform.position.x - 1)
        {

            if (transform.position.z <= pointd.transform.position.z + 1 && transform.position.z >= pointd.transform.position.z - 1)
            {

                pB = false;
                pA = false;
                pC = false;
                pD = false;
                pE = true;
                pF = false;
                pG = false;
                pH = false;
            }

        }
        // Near pointe, the target moves on to pointf.
        if (transform.position.x <= pointe.transform.position.x + 1 && transform.position.x >= pointe.transform.position.x - 1)
        {

            if (transform.position.z <= pointe.transform.position.z + 1 && transform.position.z >= pointe.transform.position.z - 1)
            {

                pB = false;
                pA = false;
                pC = false;
                pD = false;
                pE = false;
                pF = true;
                pG = false;
                pH = false;
            }

        }
        // Near pointf, the target moves on to pointg.
        if (transform.position.x <= pointf.transform.position.x + 1 && transform.position.x >= pointf.transform.position.x - 1)
        {

            if (transform.position.z <= pointf.transform.position.z + 1 && transform.position.z >= pointf.transform.position.z - 1)
            {

                pB = false;
                pA = false;
                pC = false;
                pD = false;
                pE = false;
                pF = false;
                pG = true;
                pH = false;
            }

        }

        // Near pointg, the target moves on to pointh.
        if (transform.position.x <= pointg.transform.position.x + 1 && transform.position.x >= pointg.transform.position.x - 1)
        {

            if (transform.position.z <= pointg.transform.position.z + 1 && transform.position.z >= pointg.transform.position.z - 1)
            {

                pB = false;
                pA = false;
                pC = false;
                pD = false;
                pE = false;
                pF = false;
                pG = false;
                pH = true;
            }

        }


        // Reaching pointh closes the loop by raising pA again, so the path repeats for as long as
        // Update runs.
        if (transform.position.x <= pointh.transform.position.x + 1 && transform.position.x >= pointh.transform.position.x - 1)
        {

            if (transform.position.z <= pointh.transform.position.z + 1 && transform.position.z >= pointh.transform.position.z - 1)
            {

                pB = false;
                pC = false;
                pD = false;
                pE = false;
                pF = false;
                pG = false;
                pH = false;
                pA = true;
            }

        }





    }

}
