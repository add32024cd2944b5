using UnityEngine;
using DG.Tweening;
using SWS;

public class PathInputDemo : MonoBehaviour
{
    //additional variables
    public float progress;
    public float speedMultiplier = 10;
    splineMove move;
    Animator animator;

	// Use this for initialization
	void Start () 
    {
        animator = GetComponent<Animator>();
        //SplineMove script and tween both need to be loaded and Start() has to be called
        move = GetComponent<splineMove>();
        // Start then pause at 0 so move.tween exists and Update can scrub it by position.
        move.StartMove();
        move.Pause(0f);
        progress = 0;
	}
	
	// Update is called once per frame
	void Update ()
    {
        float speed = speedMultiplier / 100;
        // Clamp limit for progress, counted with loops.
        float maxProgress = move.tween.Duration(true);

        if (Input.GetKey("right"))
        {
            // Each second held moves progress by 10 * speedMultiplier / 100, e.g. multiplier 10
            // gives 1 second of tween per second.
            progress += Time.deltaTime * 10 * speed;
            //prevents traveling after eof
            progress = Mathf.Clamp(progress, 0, maxProgress);
            //go to new position via progress
            move.tween.fullPosition = progress;
        }

        if (Input.GetKey("left"))
        {
            progress -= Time.deltaTime * 10 * speed;
            //prevents traveling after bof
            progress = Mathf.Clamp(progress, 0, maxProgress);
            //go to new position via progress
            move.tween.fullPosition = progress;
        }
            
        //animation stops at edge points
        if ((Input.GetKey("right") || Input.GetKey("left")) && progress != 0f && progress != maxProgress)
            animator.SetFloat("Speed", move.speed);
        else
            animator.SetFloat("Speed", 0);
	}

    //opposite rotation for faster response
    void LateUpdate()
    {
        // LateUpdate runs after all Update calls, so the 180° turn is applied each frame while
        // left is held.
        if (Input.GetKey("left"))
        {
            Vector3 rot = transform.localEulerAngles;
            rot.y += 180;
            transform.localEulerAngles = rot;
        }
    }
}
