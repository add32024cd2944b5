/*
 * Drives a horizontal timeline. It can build one marker per metai entry under linija, spaces the
 * markers along the line in proportion to timePosition, and slides target sideways to the chosen
 * entry. ChangeSelected applies a selection: it marks the chosen marker, starts the slide and
 * refreshes the info bars and the previous/next labels. Other scripts can request a selection
 * through the static noripakeisti, which Update applies. Update also re-lays the line when its
 * computed length or the screen width changes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class timeLine2 : MonoBehaviour {
public GameObject prefab;
public UiTextBarInfo uiTextBarInfo;
private float ekranoIlgis;
public Vector2 linePosition = new Vector2(100,300);
public RectTransform linija;
public float lineBut = 230;
public GameObject infoBar;
public GameObject next;
public GameObject prev;
public GameObject nextText;
public GameObject prevText;
public GameObject metaiTxt;
public float atstumas = -10;
public float judejimoGreitis = 0.5f;
public GameObject[] lineBuble;
public GameObject lineStart;
public GameObject lineEnd;
public float[] timePosition;
public string[] metai;
public string[] aprasymas;
public int selected;
public static int noripakeisti;
private float mTime;
private float startTime;
bool updatePos;
public GameObject target;
private Vector3 startPosition;
private Vector3 beginPosition;
private Vector3 targetPosition;
public float lastScreenWidth;

/// <summary>
/// Destroys the parent of every existing marker, then creates a fresh prefab for each metai entry
/// under linija.
/// </summary>
void sukurtiKopkes(){

foreach(GameObject kopke in lineBuble){
 
Destroy(kopke.transform.parent.gameObject);
 
}

lineBuble = new GameObject[metai.Length];
 
for(int i = 0; i < lineBuble.Length; i++){
 
GameObject go = Instantiate(prefab) as GameObject;
go.transform.SetParent(linija.gameObject.transform,false);
go.transform.localScale = Vector3.one;
go.transform.localPosition= Vector3.one;
go.GetComponent<timeLineButton>().updateText(metai[i],i);
 
lineBuble[i] = go;
go.name = "laikoLinija"+i;
 
}
 
}

void Start () {



if(prefab){
sukurtiKopkes();
}
    noripakeisti = selected;
 
	PlaceTimeLine();
    
if(!target){
target = gameObject;
}
startPosition = target.transform.position;
    
ChangeSelected(0);
    
}

float EkranoIlgis(){





// The line starts a fifth beyond UiControl.atstumas.x and ends a quarter of it short of the right
// edge. With atstumas.x 100 on a 1280-wide screen, it starts at 120 with length 1280-25-120 =
// 1135.
linePosition = new Vector2(UiControl.atstumas.x+(UiControl.atstumas.x/5),lineEnd.transform.position.x);
float ilgis = Screen.width-(UiControl.atstumas.x/4)-linePosition.x;



linija.sizeDelta = new Vector2(ilgis,linija.sizeDelta.y);
linija.position = new Vector3(linePosition.x,UiControl.atstumas.y,0);
    
return ilgis;
}
 
void PlaceTimeLine() { 


lastScreenWidth = Screen.width;
ekranoIlgis = EkranoIlgis();

float metaiTotal=0;
for ( int i = 0; i < lineBuble.Length; i++) {
metaiTotal += timePosition[i];
}
 
float pozicija = 0;
for ( int i = 0; i < lineBuble.Length; i++) {
 
if(prefab){
lineBuble[i].GetComponent<RectTransform>().localPosition = new Vector3(pozicija,0,0);
}else{
lineBuble[i].transform.parent.GetComponent<RectTransform>().localPosition = new Vector3(pozicija,0,0);
}

// Each gap is that entry's share of the line length: timePosition {1,3} on length 800 puts markers
// at 0 and 200. timePosition needs at least as many entries as lineBuble.
pozicija += (timePosition[i]/metaiTotal)*ekranoIlgis;
}

}
    
void Update () {
 
if(selected != noripakeisti){
ChangeSelected(noripakeisti);
}
    
// EkranoIlgis also resizes linija, so this check resizes the line every frame.
if(ekranoIlgis !=  EkranoIlgis()){
PlaceTimeLine();
}
    
if(lastScreenWidth != Screen.width){
PlaceTimeLine();
}
    
if(updatePos && target){
    Move();
    }
     
    
}
    
 void UpdateNewInfoBar() {
        UiControl.textOn = false;
     if(uiTextBarInfo){
     uiTextBarInfo.UpdateSelectedforTimeLine(selected);
     }
    }
 
 void UpdateInfo() {
    if(infoBar){
	infoBar.GetComponent<infoBarAnimator>().PakeistiTekstaBar(selected);
    }
    if(metaiTxt){
	metaiTxt.GetComponent<infoBarAnimator>().PakeistiTeksta(metai[selected]);
    }
     
    if(prev && next){
    // Neighbour labels are filled only where a neighbour exists; prev is hidden on the first entry
    // and next on the last.
    if(nextText && selected < metai.Length-1){
    nextText.GetComponent<Text>().text = metai[selected+1];
    }
    if(prevText && selected != 0){
    prevText.GetComponent<Text>().text = metai[selected-1];
    }  
    prev.SetActive(true);
    next.SetActive(true);
    
    if(selected == 0){
    prev.SetActive(false);
    }
    if(selected > metai.Length-2){
    next.SetActive(false);
    }
    }
    
 }
 
 void StartMove() {
 
startTime = Time.time; 
updatePos = true;
    
// The target x is startPosition.x plus selected times atstumas; the default -10 with selected 3
// shifts it 30 units left.
float newX = selected*atstumas+startPosition.x;
targetPosition = new Vector3(newX,startPosition.y,startPosition.z);
    
beginPosition = target.transform.position;
 }

 void Move() {
     
   // Linear slide over judejimoGreitis seconds: with 0.5, after 0.25 s mTime is 0.5, which is
   // halfway. After that the position snaps to the target and updating stops.
   if (startTime + judejimoGreitis > Time.time) {
    mTime = (Time.time - startTime) / judejimoGreitis;
    target.transform.position = Vector3.Lerp(beginPosition,targetPosition,mTime);}else{
    target.transform.position = targetPosition;
    updatePos = false;}
 
     
 }   
    
public void Next () {
 selected ++;
 StartMove();
ChangeSelected(selected);
 }
public void Prev () {
    selected--;
 StartMove();
ChangeSelected(selected);
}
    
public void ChangeSelected (int numeris) {   
// Setting noripakeisti too stops Update from re-applying the same selection.
noripakeisti = numeris;
selected =  numeris;

    if(prefab){
    
    for(int i = 0; i < lineBuble.Length; i++){
    lineBuble[i].GetComponent<timeLineButton>().img.SetActive(false);
    }
    lineBuble[selected].GetComponent<timeLineButton>().img.SetActive(true);

    
    }else{
 
	for(int i = 0; i < lineBuble.Length; i++){
    lineBuble[i].SetActive(false);
    }
    lineBuble[selected].SetActive(true);
    }
    
    
StartMove();
    
    
    
    UpdateNewInfoBar();
    UpdateInfo();
 }
    
}
