/*
 * Shows a shop item's picture, name, description and price from the static visosPrekes tables, and
 * keeps a basket and a money balance. A click is handled only when no detail panel is open and the
 * start-up delay has passed; it asks selectorObjeect for the object under the mouse. Click stores
 * that index in the static selected, fills the UI and opens the panel through offOn. PirktiPreke
 * subtracts the item's price, appends the item to the static prekes list and refreshes the count
 * and money texts. BackButton closes an open panel first, and otherwise loads a scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
[RequireComponent(typeof(selectorObjeect))]
public class PrekiuKrepselis : MonoBehaviour {
public bool debug;
public GameObject targetImage;
public GameObject meniu;
private Animator meniuAnimator;
public GameObject pavadinimas; 
public GameObject aprasymas;
public GameObject kaina;   

/// <summary>
/// Static, so it is shared by every instance and across scene loads; Preke turns it into an
/// item-table index.
/// </summary>
public static int selected;


public bool noList;
public int offset;
public int[] prekesNr;

public static bool offOn;
public static List<int> prekes = new List<int>(); 
public static List<int> prekesTipas = new List<int>(); 

private float waitTime;

//krepselis
public GameObject krepselObjektas; 
public GameObject prekiuTextObect; 
public GameObject piniguTextObect; 

private bool krepselInput;
private Text prekiuTextCont; 
private Text piniguTextCont; 

/// <summary>
/// money and nustatyta are static, so the balance carries over between scenes and the starting sum
/// is added only once per run.
/// </summary>
public static float money;
public float pinigai = 50;
public bool setupMoney; 
private static bool nustatyta;


public void PirktiPreke () {
    int item = Preke();
    krepselInput = !krepselInput;
    if(krepselObjektas){
	Animator animator = krepselObjektas.GetComponent<Animator>();
    animator.SetBool("OffOn",krepselInput);
    }
    
	  float kainaItema = visosPrekes.itemsKaina[item];
    AddMoney(-kainaItema);
    
    prekes.Add(item);
    UpdateKrepseli();
}

public void AddMoney (float suma) {
    
    money += suma;
    // Rounds to cents: 12.3456 becomes 1234.56, rounds to 1235, giving 12.35.
    money = Mathf.Round (money * 100) / 100;
}

void UpdateKrepseli(){
    if(prekiuTextObect){
    prekiuTextCont.text = prekes.Count.ToString();
    }
    if(piniguTextObect){
    piniguTextCont.text = money.ToString()+"€";
    }
    
}

void Start () {
    
if(meniu){
meniuAnimator = meniu.GetComponent<Animator>();
}
     
// Item clicks are ignored for the first second after start-up.
waitTime = Time.time+1;   

if(prekiuTextObect){
prekiuTextCont = prekiuTextObect.GetComponent<Text>();
}    
    
if(piniguTextObect){
piniguTextCont = piniguTextObect.GetComponent<Text>();   
}
    
if(setupMoney && !nustatyta){
AddMoney(pinigai);
nustatyta = true;
}    
   
SetupUI();    
UpdateKrepseli();    
}

void Update () {
    
if(meniu){
meniuAnimator.SetBool("OffOn",offOn);
}
    
selectorObjeect.offOn = offOn;
    
     
    if(inputC.click && !offOn &&  waitTime < Time.time){
    Selector ();
    }
    
}

void Selector(){
    

    if(!selectorObjeect.liveOn){
    selectorObjeect.SearchList();
    }
    if(selectorObjeect.mouseOn){
    Click(selectorObjeect.selected);
    }

    

    
}

void Click (int objektoNr) {
    
selected = objektoNr;
      

SetupUI();
offOn = true;
}

int Preke () {
    
// With an empty prekesNr the item is selected plus offset, so selected 2 with offset 10 gives item
// 12. Otherwise prekesNr maps the index.
return (prekesNr.Length == 0 )? selected+offset : prekesNr[selected];
}

void SetupUI () {
    
if(selected < visosPrekes.itemsImage.Length){
    if(debug){
        Debug.Log("pazymetas: "+ selected);
    }
    
    int item = Preke();
    if(targetImage){
	Image image = targetImage.GetComponent<Image>();
    image.sprite = visosPrekes.itemsImage[item];
    }
    
    if(aprasymas &&  visosPrekes.itemsAprasymas.Length > item){
     	Text text = aprasymas.GetComponent<Text>();
    text.text = visosPrekes.itemsAprasymas[item];
    }
    
    if(pavadinimas){
     	Text text = pavadinimas.GetComponent<Text>();
    text.text = visosPrekes.itemsPavadinimas[item];
    }

    if(kaina){
    	Text text = kaina.GetComponent<Text>();
    text.text = visosPrekes.itemsKaina[item]+ "€";
    }
      
 }

}
    
public void BackButton (int lygis) {
    
if(offOn){
offOn = false;
// Blocks item clicks for half a second after the panel closes.
waitTime = Time.time + 0.5f;    
}else{
Application.LoadLevel(lygis);    
}
    
}    
}
