/*
 * Moves and rotates objects from the per-frame values in inputC.inputMove and inputC.inputZoom.
 * zoomTipas chooses how zoom input is used: sliding this transform between startMarker and
 * endMarker, or offsetting zoomTarget along moveAxis, optionally through a Slider. judejimooTipas
 * chooses whether move input pans movingTarget within limits around its start position or orbits
 * it by accumulated yaw and pitch. Zoom also sets speedCorector, which scales rotation speed.
 * Start needs zoomTarget assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class moverPos : MonoBehaviour 
{
	

	public Vector3 inputRot;
	public JudejimooTipas judejimooTipas;
	public Transform movingTarget;
	private Vector3 moveStartPosition;
	
	
	private Vector3 zoomPos;
	public ZoomTipas zoomTipas;
	public Transform zoomTarget;

	public bool rotate;
	/// <summary>
	/// Both are overwritten in Start; endMarker is zoomTarget mirrored through this transform, so
	/// with this at z 0 and zoomTarget at z 10 it lands at z -10.
	/// </summary>
	public Vector3 startMarker;
	public Vector3 endMarker;
	
	private Vector2 input;
	/// <summary>
	/// Scales pan speed by screen height; with optimalusEkranas 400 on an 800-pixel screen it is
	/// 0.5. Set once in Start.
	/// </summary>
	public float santikis;
	public Vector4 simpleLimits;
	public Transform sliderTarget;
	private Slider slider;
	
	public Vector2 inputSpeed = new Vector2(0.3f, 0.3f);
	public Vector3 moveX = new Vector3 (-1,0,0);
	public Vector3 moveY = new Vector3 (0,0,-1);
	public Vector2 inputLimits = new Vector2(15,15);
	public float zoomSpeed = 1;
	public Vector2 zoomLimits = new Vector2(0.2f		, 0.8f);
	public Vector3 moveAxis = new Vector3(1,0,0);
	/// <summary>
	/// Rotation speed multiplier; Zoom sets it to zoom times 20 while zoom is below 0.5, so zoom
	/// 0.25 gives 5.
	/// </summary>
	private float speedCorector = 10f;
	
	public Vector4 inputRotLimits = new Vector4(-180,180,-180,180);
	public Vector2 inputRotSpeed = new Vector2(1,1);
	
	public float zoom = 0.5f;
	public float optimalusEkranas = 400f;
	
	public enum JudejimooTipas
	{
		judinti,
		sukti,
		none
	}
	
	public enum ZoomTipas
	{
		zoom,
		zoomMove,
		none
	}

	

	
	// Use this for initialization
	void Start () 
	{
		if(!movingTarget)
		{
			movingTarget = transform;
		}
		if (judejimooTipas == JudejimooTipas.sukti)
		{
			var tAngle = movingTarget.eulerAngles;
			// Yaw is kept in x and pitch in y, seeded from the current angles so the first drag
			// does not snap.
			inputRot = new Vector3(tAngle.y,tAngle.x,0);
		}
		
		moveStartPosition = movingTarget.localPosition;
		
		
		
		inputC.simpleLimits = simpleLimits;
		//slyderis
		if(sliderTarget)
		{
			slider = sliderTarget.GetComponent<Slider>();
		}
		//zoom

		
		startMarker = zoomTarget.localPosition;
		endMarker =  transform.localPosition  +  transform.localPosition - zoomTarget.localPosition;
		
		zoomPos = zoomTarget.localPosition;
		
		
		santikis =  optimalusEkranas/Screen.height;
	
	}
	// Update is called once per frame
	void Update () 
	{
		switch(zoomTipas)
		{
		case ZoomTipas.zoom: Zoom();
			break;
		case ZoomTipas.zoomMove:ZoomMove();
			break;
		case ZoomTipas.none: 
			break;
		}
		
		
		switch(judejimooTipas)
		{
		case JudejimooTipas.judinti: MoverPosition();
			break;
		case JudejimooTipas.sukti: MoverRotation();
			break;
		case JudejimooTipas.none: 
			break;
		}
	}
	
	
	
	
	void MoverPosition()
	{
		Vector3 pos;
		if(inputC.inputMove.x != 0 || inputC.inputMove.y != 0)
		{
			// inputMove.x 10 with speed 0.3 and santikis 1 lowers input.x by 3, which moveX
			// (-1,0,0) turns into +3 on x; the total stays within plus or minus inputLimits.
			input.x -= inputC.inputMove.x * inputSpeed.x * santikis;
			input.y -= inputC.inputMove.y * inputSpeed.y * santikis;
			input.x = Mathf.Clamp(input.x,-inputLimits.x,inputLimits.x);
			input.y = Mathf.Clamp(input.y,-inputLimits.y,inputLimits.y);
			
		}
		
		Vector3 moveX2 = new Vector3(input.x,input.x,input.x);
		Vector3 moveY2 = new Vector3(input.y,input.y,input.y);
		pos = Vector3.Scale(moveX2, moveX) + Vector3.Scale(moveY2, moveY);
		movingTarget.localPosition =  pos + moveStartPosition;
	}
	
	void Zoom()
	{
		// Both zoom axes add; inputZoom (1,0) with zoomSpeed 1 raises zoom by 0.1.
		zoom += ( (inputC.inputZoom.x * zoomSpeed) + (inputC.inputZoom.y * zoomSpeed))/10;
		if(zoom !=  Mathf.Clamp(zoom,zoomLimits.x,zoomLimits.y)) zoom = Mathf.Clamp(zoom,zoomLimits.x,zoomLimits.y);
		
		transform.localPosition = Vector3.Lerp(startMarker, endMarker, zoom);
		if(zoom < 0.5f) speedCorector = zoom * 20;
	}
	
	void ZoomMove()
	{
		if(sliderTarget)
		{
			slider.value += ( (inputC.inputZoom.x * zoomSpeed) + (inputC.inputZoom.y * zoomSpeed))/10;
			zoom = slider.value;
		}
		else
		{
		
			zoom += ( (inputC.inputZoom.x * zoomSpeed) + (inputC.inputZoom.y * zoomSpeed))/10;
		}
		// moveAxis y and z are swapped here, so moveAxis (0,0,1) with zoom 0.5 offsets y by 0.5;
		// this branch applies no zoomLimits.
		zoomTarget.localPosition = new Vector3(zoom * moveAxis.x,zoom * moveAxis.z,zoom * moveAxis.y) + zoomPos;
	}
	
	void MoverRotation()
	{
		
		
		
		if(inputC.inputMove.x != 0 || inputC.inputMove.y != 0)
		{
			
			
			inputRot.x += inputC.inputMove.x * inputRotSpeed.x * speedCorector;
			inputRot.y -= inputC.inputMove.y * inputRotSpeed.y * speedCorector;
			
			// Clamping applies only when the lower limit is negative; otherwise the angle wraps
			// freely.
			if(inputRotLimits.x < 0)inputRot.x = Mathf.Clamp(inputRot.x,inputRotLimits.x,inputRotLimits.y);
			if(inputRotLimits.z < 0)inputRot.y = Mathf.Clamp(inputRot.y,inputRotLimits.z,inputRotLimits.w);
			
			float RotationX = inputRot.x;
			float RotationY = inputRot.y;
			
			// Mathf.Repeat wraps into 0 to 360, so -30 becomes 330.
			RotationX = Mathf.Repeat(360 + RotationX, 360);
			RotationY = Mathf.Repeat(360 + RotationY, 360);
			
			
			// Euler takes pitch first, so inputRot.y turns about X and inputRot.x about Y.
			movingTarget.localRotation = Quaternion.Euler(RotationY, RotationX, 0);
			
		}
	}
}
