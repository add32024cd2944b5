using UnityEngine;
using System.Collections;

namespace SWS
{
public class PathIndicator : MonoBehaviour 
{
    //rotation is taken from transform and can be modified with an rotation offset here
    public float modRotation;
    ParticleSystem pSys;

	void Start () 
    {
        pSys = GetComponentInChildren<ParticleSystem>();
        StartCoroutine("EmitParticles");
    }

    IEnumerator EmitParticles()
    {
        //delay a bit for particles to align, before starting at (0, 0, 0)
        yield return new WaitForEndOfFrame();
        while (true)
        {
            //assign own rot
            float rot = (transform.eulerAngles.y + modRotation) * Mathf.Deg2Rad;
            // startRotation is in radians, hence Deg2Rad.
            pSys.startRotation = rot;
            pSys.Emit(1);
            // One particle every 0.2 s, 5 per second, while the object is active.
            yield return new WaitForSeconds(0.2f);
        }
    }
} //class

/// <summary>
/// One waypoint with its two bezier control points.
/// </summary>
[System.Serializable]
public class BezierPoint
{
    public Transform wp; //waypoint for bezier path
    public Transform[] cp = new Transform[2]; //controlpoints for waypoint
}
}
