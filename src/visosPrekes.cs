/*
 * Publishes the item tables (descriptions, names, prices, images and origin indices) as static
 * arrays that other scripts such as PrekiuKrepselis read. Awake runs Setup once per run, guarded
 * by the static installed. Setup starts from the inspector arrays. Unless notLoad is set, it then
 * loads a line list from valstybes and overwrites names, prices and origins from the line lists of
 * the text assets.
 */
using UnityEngine;

public class visosPrekes : MonoBehaviour {
public bool notLoad;
public TextAsset prekes;
public TextAsset kainos;
public TextAsset kilme;
public TextAsset valstybes;  
    
public bool setup;
public bool editMode;
public static bool edit;
public static bool installed;
     
public static string[] itemsAprasymas;
public static string[] itemsPavadinimas;
public static float[] itemsKaina;
public static Sprite[] itemsImage;
    
public static int[] itemsKilme;
public static string[] itemsValstybes;

public string[] prekesAprasymas;
public string[] prekesPavadinimas;
public float[] prekesKaina;
public Sprite[] prekesImage;
public int[] prekesKilme;
public string[] valstybiuSarasas;



void Awake () {



if(setup && !installed){
 Setup();   
}
}

void Setup () {

    
edit = editMode;
    
itemsAprasymas = prekesAprasymas;
itemsPavadinimas = prekesPavadinimas;
itemsKaina = prekesKaina;
itemsImage = prekesImage;
    
// When no origins are given, every item gets origin 0, one entry per name.
if(prekesKilme.Length == 0){    
prekesKilme= new int[prekesPavadinimas.Length];
 
for(int i = 0; i < prekesPavadinimas.Length; i ++){
prekesKilme[i] = 0; 
}
}
    
itemsKilme = prekesKilme;

    
installed = true;
    
    if(notLoad){
    
    return;
    }

//valstybes
    
 ImportValstybes();  
    
    
    
if(prekes && kainos){

    itemsPavadinimas = TxtLoader.LoadListFromTxtFile2(prekes);
    
    string[] loadItemsPrice  = TxtLoader.LoadListFromTxtFile2(kainos);
    
    for(int i = 0; i < loadItemsPrice.Length; i++){
       
           
     // Writes into the inspector's prekesKaina array, because itemsKaina refers to it. The price
     // file may therefore have no more lines than that array.
     itemsKaina[i] = float.Parse(loadItemsPrice[i]);
	
	}
    
    
    if(kilme){
    string[] loadItemsKilme  = TxtLoader.LoadListFromTxtFile2(kilme);
    
    for(int i = 0; i < loadItemsKilme.Length; i++){
       
           
     // Origins are written the same way, so the kilme file may have no more lines than itemsKilme.
     itemsKilme[i] = int.Parse(loadItemsKilme[i]);
	
	}
        
    prekesKilme = itemsKilme;
        
	}
    
    print("ikele");
}    



}

void ImportValstybes () {
    
   if(!valstybes){
   return;
   }
    valstybiuSarasas = valstybes.text.Split ('\n');
    itemsValstybes = valstybiuSarasas;
    
}

}
