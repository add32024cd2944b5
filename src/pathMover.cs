/*
 * Moves agent along the list waypoints one segment at a time, with progress taken from elapsed
 * time over segment length. In flat mode the agent itself moves, wraps around the list and turns
 * toward each end point. Otherwise Start creates a parent named Agentas that holds the agent and a
 * helper agentRotate. The parent is moved and oriented, and the agent eases its local rotation
 * toward the helper's yaw. UpdateTarget starts each segment.
 */
using UnityEngine;

public class pathMover : MonoBehaviour {
	public bool flat;
	private GameObject agentNull;
	private GameObject agentRotate;
	public GameObject agent;
	public float speed;
	public int startPoint;
	/// <summary>
	/// Progress runs from 0 to 1; speed 2 on a 10-unit segment after 3 seconds gives 0.6.
	/// </summary>
	public float moved;
	public float angle;
	public Vector3 corect;
	
	Vector3 start;
	Vector3 end;
	
	public GameObject[] list;
	
	Quaternion rStart;
	public float rotationSpeed = 2;
	float startTime;
	float atstumas;
	
	
	
	void Start () 
	{
		if(!flat)
		{
			Agentas ();
		}
	}
	
	void Agentas()
	{
		agentNull = new GameObject();
		agentRotate = new GameObject();
		
		agentNull.transform.parent = transform;
		
		agentNull.name = "Agentas";

		agent.transform.position = Vector3.zero;
		agent.transform.parent = agentNull.transform;
		
		agentRotate.transform.parent = agentNull.transform;
	}
	
	void Update () 
	{
		if(agent && list.Length > 1)
		{
			Move();
		}

		if(flat)
		{
			LookToAtTarget();
		}
		else
		{
			RotateTo();
		}
	}
	
	void Move()
	{
		// start and end are both zero on the first frame, so this starts the first segment.
		if(start == end)
		{
			UpdateTarget();
		}
		moved = ( Time.time - startTime)*speed/atstumas;
		if(flat)
		{
			agent.transform.position = Vector3.Lerp(start, end, moved);	
		}
		else
		{
			agentNull.transform.position = Vector3.Lerp(start, end, moved);	
		}
		if(moved > 1) 
		{
			UpdateTarget();
		}
	}
	
	void LookToAtTarget()
	{

		agent.transform.rotation = Quaternion.Slerp(agent.transform.rotation, Quaternion.LookRotation(end - agent.transform.position),Time.deltaTime * rotationSpeed);
		
	}
	
	void RotateTo()
	{
		if(startPoint == 0)
		{
			agent.transform.localRotation = agentRotate.transform.localRotation;
		}
		else
		{
			agent.transform.localRotation = Quaternion.Slerp(rStart ,agentRotate.transform.localRotation , (Time.time-startTime)*rotationSpeed);
		}
		
	}
	
	void UpdateTarget()
	{
		startPoint++;
		moved = 0;
		
		if(flat)
		{
			int taskuKiekis = list.Length;
			
			// Wraps with modulo; with three points, startPoint 5 runs from list[2] to list[0].
			int kitasTaskas = (startPoint + 1 ) % taskuKiekis;
			
			start = list[startPoint%taskuKiekis].transform.position;
			end = list[kitasTaskas].transform.position;
			
			agent.transform.position = start;
		}
		else
		{
			// Restarts the count at the last index, so with four points the segments go 1-2, 2-3,
			// 0-1 and repeat.
			if(startPoint == list.Length -1) startPoint = 0;
			
			
			start = list[startPoint].transform.position;
			end = list[startPoint+1].transform.position;
			
			agentNull.transform.position = start;
			
			Quaternion pasukimas = Quaternion.LookRotation(-start);
			pasukimas *= Quaternion.Euler(0,90,270);
			agentNull.transform.rotation = pasukimas;
			
			
			
			// Saved before LookAt so RotateTo can blend from the old heading; with rotationSpeed 2
			// the blend finishes in half a second.
			rStart = agentRotate.transform.localRotation;
			
			agentRotate.transform.LookAt(end); 
			// Keeps only the yaw of the new heading.
			agentRotate.transform.localRotation = Quaternion.Euler(0,agentRotate.transform.localRotation.eulerAngles.y,0);
			
		}
		
		
		
		atstumas = Vector3.Distance(start, end);
		startTime = Time.time;
	}
}
