/*
 * Turns mouse or touch input into static values that other scripts read: input (raw motion),
 * inputMove (drag), inputZoom (zoom), click (a short press) and peleJuda (mouse dragging). touchOn
 * switches on at the first touch, and nothing here switches it back, so from then on only the
 * touch path runs. Update computes click first, then InputMouseOrFinger fills the vectors. Presses
 * over UI elements, as UISelected reports them, are ignored. When nothing drives them, inputMove
 * and inputZoom decay toward zero.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class inputC : MonoBehaviour {
    public bool GuiOffOn =false;
    private float moveTime = 0.2f;
    public static bool click = false;
    private float clickTime = 0;
    public float fingerMoveTime = 0.15f;
    public static bool select = false;
    //update'os žaidimui
    public static Vector2 input = new Vector2(0, 0);
    public static Vector2 inputMove = new Vector2(0, 0);
    public static Vector2 inputZoom = new Vector2(0, 0);
    public static bool peleJuda = false;
    private Vector2 test1 = new Vector2(0, 0);
    private Vector2 test2 = new Vector2(0, 0);

    public static bool ui = true;
    public static Vector4 simpleLimits = new Vector4(0, 0, 0, 0);
    /// <summary>
    /// True when the mouse pointer or any touch is over a UI element of the current EventSystem;
    /// with no EventSystem, nothing counts as UI.
    /// </summary>
    public static bool UISelected()
    {
        if (!EventSystem.current) return false;
        if (EventSystem.current.IsPointerOverGameObject()) return true;

        foreach (Touch touch in Input.touches)
        {
            int id = touch.fingerId;
            if (EventSystem.current.IsPointerOverGameObject(id))
            {
                return true;
            }
        }
        return false;
    }

    private float stopSpeed = 1;
    public static bool touchOn = false;
    public bool fingerOn = false;
    public static bool touchClick = false;
    public float holdTime = 0;
    public float fingerTime = 0f;
    public static GameObject pazymetasObjektas;
    private bool selected;
    private bool touchMove;

    // Use this for initialization
    void Awake()
    {  simpleLimits = new Vector4(0, 0, 0, 0);
        // resolution is the shorter screen side in pixels; dividing by it makes drag and pinch
        // values the same for the same fraction of the screen on any resolution.
        ekranas = new Vector2(Screen.width, Screen.height);
        resolution = Mathf.Min(ekranas.x, ekranas.y);
}
    void TouchMOve()
    {
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {


        }
    }

    string zinute;

    void TouchClick()
    {
        // click lasts one frame. It is cleared on every call and set only on the frame a touch
        // ends.
        click = false;

        if (Input.touchCount == 1)
        {   if (UISelected()) return;

            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                zinute = "PIRSTAS JUDA";
            }

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {   // spausta
                // A tap counts only if it ends within moveTime (0.2 s); for example, a touch that
                // begins at 5.0 sets the deadline 5.2, so an end at 5.15 sets click.
                clickTime = Time.time + moveTime;
                zinute = "START";
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {   //padengė

                if (clickTime > Time.time)
                {
                    click = true;
                    zinute = "PASPAUSTA";
                }
                else { zinute = "PER ILGAI"; }
            }
        }
    }

    void Click()
    {   click = false;

  
        // Presses within simpleLimits.x pixels of the right screen edge are ignored.
        if (Screen.width - Input.mousePosition.x < simpleLimits.x)return;//palauk kolei skridimas neis
      
        if (UISelected()) return;
        if (Input.GetMouseButtonDown(0))
        {
            clickTime = Time.time + moveTime;
        }

        // Same rule as for touch: the button must come up before the deadline set when it went
        // down.
        if (Input.GetMouseButtonUp(0) && clickTime>Time.time)click = true;
    }

    void Select()
    {
    }
    
    void Start()
    {
    }

	public void OffOnUi(bool UserUi)
	{
        ui = UserUi;
	}

    // Update is called once per frame
    void Update()
    {
        // peleJuda still holds the previous frame's value here, so releasing the button after a
        // drag gives no click.
        if (touchOn) {
            TouchClick(); }
        else if (!peleJuda) { Click(); }
        InputMouseOrFinger();
       }

    private void TouchMove2()
    {
        // A resting finger zeroes input and inputMove; any touch count other than one zeroes only
        // inputMove.
        if (Input.GetTouch(0).phase == TouchPhase.Stationary)
        {
            inputMove = new Vector2(0, 0);
            input = new Vector2(0, 0);
        }
        if (Input.touchCount != 1) { inputMove = new Vector2(0, 0); return; }
        if (Input.GetTouch(0).phase != TouchPhase.Moved) return;
        Vector2 inputTemp = Input.GetTouch(0).deltaPosition;

        // The delta is scaled to 120 per shorter screen side and clamped to ±2. On a 1080-pixel
        // side, a 9-pixel move gives 9/1080*120 = 1.0, and a 30-pixel move gives 3.33, clamped to
        // 2.
        float hAxis = inputTemp.x / resolution * 120;
        float vertAxis = inputTemp.y / resolution * 120;
        float limit = 2;
        hAxis = Mathf.Clamp(hAxis, -limit, limit);
        vertAxis = Mathf.Clamp(vertAxis, -limit, limit);

        input = new Vector2(hAxis, vertAxis);
        inputMove = new Vector2(hAxis, vertAxis);
    }

    //zoom
    private void TouchZoom2()
    {
        if (Input.touchCount == 2 && Input.GetTouch(0).phase == TouchPhase.Stationary)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Stationary)
            {
                inputZoom = new Vector2(0, 0);
            }
        }

        if (Input.touchCount != 2) { inputZoom = new Vector2(0, 0); return; }
        // Zoom updates only while both fingers move; otherwise the last value stays.
        if (Input.GetTouch(0).phase != TouchPhase.Moved || Input.GetTouch(1).phase != TouchPhase.Moved) return;
        Touch touchZero = Input.GetTouch(0);
        Touch touchOne = Input.GetTouch(1);
        float fingerDistance = Vector2.Distance(touchZero.position, touchOne.position);
        float fingerDistanceMinus = Vector2.Distance(touchZero.position - touchZero.deltaPosition, touchOne.position - touchOne.deltaPosition);
        // Zoom is the change in finger distance since the last frame, scaled by 40 per shorter
        // side and negated, so spreading the fingers gives a negative value. For example, a
        // distance growing from 500 to 527 on a 1080 side gives -(27/1080*40) = -1.
        float fingerResult = ((fingerDistance - fingerDistanceMinus) / resolution) * 40;
        inputZoom = new Vector2(-fingerResult, 0);
        if (GuiOffOn)
        {
            test1 = new Vector2(fingerDistance, fingerDistanceMinus);
            test2 = new Vector2(fingerDistance - fingerDistanceMinus, fingerResult);
        }
    }

    private void TouchOn()
    {
        if (Input.touchCount > 0)
        {
            // While a touch is over UI, the vectors are neither updated nor decayed.
            if (UISelected()) return;
              TouchDown();
            TouchMove2();
            TouchZoom2();
        }
        else
        {
            // With no fingers down, drag and zoom ease out rather than stop at once.
            inputMove = StopInputMove(inputMove);
            inputZoom = StopInputMove(inputZoom);
        }
    }
   
    private void InputMouseOrFinger()
    {
    if (!touchOn && Input.touchCount>0)    touchOn = true;
    if (touchOn) TouchOn();
    else        InputMouseDetector();
    }

    private Vector2 ekranas;
    private float resolution;

    private void TouchDown()
    {
        RaycastHit hit;

        for (int i = 0; i < Input.touchCount; i++)
        {
            // Each new touch casts a ray from the main camera and stores the object it hits in
            // pazymetasObjektas; selected records whether anything was hit.
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                // touch down -> RaycastHit
                if (Physics.Raycast(ray, out hit))
                {   // something hit
                    pazymetasObjektas = hit.transform.gameObject;
                    selected = true;
                }else selected = false;
             
            }
            
        }
        if (touchClick && selected)
        { 
            touchClick = false;
            selected = false;
            }
    }

private void InputTouchZoom() {
    if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Moved) {
      Touch touchZero = Input.GetTouch(0);
      Touch touchOne = Input.GetTouch(1);
      float fingerDistance = Vector2.Distance(touchZero.position, touchOne.position);
      float fingerDistanceMinus = Vector2.Distance(touchZero.position - touchZero.deltaPosition, touchOne.position - touchOne.deltaPosition);
      float fingerResult = ((fingerDistance - fingerDistanceMinus) / resolution) * 40;
      inputZoom = new Vector2(-fingerResult, 0f);
      test1 = new Vector2(fingerDistance,fingerDistanceMinus);
      test2 = new Vector2(fingerDistance-fingerDistanceMinus,fingerResult);
    }
  }
private void InputTouchDetector()
  {
    Vector2 input1 = Input.GetTouch(0).deltaPosition;
    float hAxis = input1.x / resolution*120;
    float vertAxis = input1.y / resolution*120;
    input = new Vector2(hAxis, vertAxis);
    if (Input.touchCount == 1)
    {
      inputMove = new Vector2(hAxis, vertAxis);
    }
  }
  
  Vector2 StopInputMove(Vector2 inputVector)
  {
    // Each axis shrinks toward zero by stopSpeed per second and snaps to zero inside ±0.05. For
    // example, 0.5 with stopSpeed 1 reaches the snap band after about 0.45 s.
    if (inputVector.x > 0.05 || inputVector.x < -0.05)
    {
      if (inputVector.x > 0) inputVector.x -= stopSpeed * Time.deltaTime;
      if (inputVector.x < 0) inputVector.x += stopSpeed * Time.deltaTime;
    }
    else
    {
      inputVector.x = 0;
    }

    if (inputVector.y > 0.05 || inputVector.y < -0.05)
    {
      if (inputVector.y > 0) inputVector.y -= stopSpeed * Time.deltaTime;
      if (inputVector.y < 0) inputVector.y += stopSpeed * Time.deltaTime;
    }
    else
    {
      inputVector.y = 0;
    }
    return inputVector;
  }
  
  private void InputMouseDetector(){
    float detektoriusX = Input.GetAxis("Mouse X");
    if (detektoriusX > 3)
      detektoriusX = 3f;
    if (detektoriusX < -3f)
      detektoriusX = -3f;
    float detektoriusY = Input.GetAxis("Mouse Y");
    if (detektoriusY > 3)
      detektoriusY = 3f;
    if (detektoriusY < -3f)
      detektoriusY = -3f;
    // input always takes the clamped mouse motion, even over UI or near the screen edge; only
    // inputMove and inputZoom are gated below.
    input = new Vector2(detektoriusX, detektoriusY);
    if(Screen.width - Input.mousePosition.x< simpleLimits.x) return;//palauk kolei skridimas neis
    if (Input.GetMouseButton(0))      {
        if (UISelected()) return;
        inputMove = new Vector2(detektoriusX, detektoriusY);
    }    else    {
      inputZoom = new Vector2(0f, 0f);
      inputMove = StopInputMove(inputMove);
    }
    // Holding the right button zooms with mouse motion. Otherwise the scroll wheel, doubled and
    // negated, drives zoom, unless space, q, w, e or r is held.
    if (Input.GetMouseButton(1))      {
      inputZoom = new Vector2(detektoriusX, detektoriusY);
    }    else    {
      if (!(Input.GetKey("space") || Input.GetKey("q") || Input.GetKey("w") || Input.GetKey("e") || Input.GetKey("r"))) {
      float zoomer = -Input.GetAxis("Mouse ScrollWheel") * 2f;
      inputZoom = new Vector2(zoomer, 0f );
      }
    }
    if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
    {
      // Motion past 0.05 either way sets peleJuda.
      if (Mathf.Abs(detektoriusY) > 0.05f || Mathf.Abs(detektoriusX) > 0.05f)
        peleJuda = true;
    }
    else { peleJuda = false; }
  }
  /// <summary>
  /// Labels show only with GuiOffOn set; pinch values appear only while more than one finger is
  /// down.
  /// </summary>
  void OnGUI()
  {
    GUI.color = Color.gray;
       if(GuiOffOn)
        {
        if (Input.touchCount > 1) {
            GUI.Label(new Rect(10, 50, 1000, 20), "zoom:" + inputZoom.x);
            GUI.Label(new Rect(10, 70, 1000, 20), "fingerDistance 1 :"+test1.x+", 2 :"+test1.y);
            GUI.Label(new Rect(10, 90, 1000, 20), "minus :"+test2.x+", viso :"+test2.y);
        }
        GUI.Label(new Rect(10, 120, 1000, 20), "zinute: " + zinute);
            GUI.Label(new Rect(10, 150, 1000, 20), "paspausta: " + click+ " / touch ekranas:"+touchOn);
        }
    }
}
