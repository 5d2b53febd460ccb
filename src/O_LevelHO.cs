using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the hidden-object level from a plist file and runs the end-of-level sequence: bonus time
/// is paid out in steps, then endLevel is raised.
/// </summary>
public class O_LevelHO : MonoBehaviour
{
    public string pathToLevelFile;

    /// <summary>
    /// Count of objects loaded with nec == 1. Reaching zero starts the end-of-level sequence.
    /// </summary>
    public static int amountNecHO;

    public static int levelBeh = 0;
    public static string levelTask;
    private float levelBehTime = 0;
    private GameObject blackHole;
    private bool blackHoleNeed = false;

    // Update is called once per frame
    void Update()
    {
        O_LevelBeh();
    }

    void O_LevelBeh() {
        // 0 waits; 140 freezes and shows a message; 160 waits 4.6 s; 180/200 add 20 to
        // timeGameplay every 0.4 s while scaleTimeBar exceeds 0.1; 220 waits 0.4 s; 1000 ends the
        // level.
        switch (levelBeh) {
            case 0:
                      O_Gameplay.endLevel = false;
                      // If nothing necessary was loaded, for example because the file was missing,
                      // this fires on the first frame.
                      if (amountNecHO == 0) {
                          levelBeh = 140;
                      }
                      break;
            
            case 140: 
                      O_Gameplay.timeFreeze = true;
                      Create.ShortMessage(3, 0, 0, 0, 0); 
                      levelBeh = 160;
                      levelBehTime = Time.time;
                      break;
            case 160: if (Time.time-levelBehTime > 4.6f) levelBeh = 180;
                      break;
            
            case 180: if (O_M_Console.scaleTimeBar > 0.1f) {
                        O_M_Console.timeGameplay += 20;
                        Create.ShortMessage(4, 0, 0, 0, 0); 
                        levelBeh = 200;
                        levelBehTime = Time.time;
                      } else levelBeh = 1000;
                      break;
                      
            case 200: if (Time.time-levelBehTime > 0.4f) {
                        if (O_M_Console.scaleTimeBar > 0.1f) {
                          levelBeh = 180;
                        } else {
                            levelBehTime = Time.time;
                            levelBeh = 220;
                        }
                      }
                      break;

            case 220: if (Time.time-levelBehTime > 0.4f) {
                        levelBeh = 1000;
                      }
                      break;
                      
            case 1000: O_Gameplay.endLevel = true;
                       break;                                
        }  
        
    }
	
    void C_HO (int tip, float x, float y, float roll, float scale, float r, float g, float b, float alpha, int nec) {
        float z = 0;
        GameObject plane;
        plane = Instantiate(res.plane) as GameObject;
        plane.transform.parent = gameObject.transform; 
        
        if (nec == 1) amountNecHO += 1;
        // Necessary objects sit one unit further along local z than optional ones (z 1 versus 0).
        z += nec;
        
        plane.transform.localPosition = new Vector3(x, y, z); 
        plane.transform.localEulerAngles = new Vector3(0, 0, roll);
        plane.transform.localScale = new Vector3(scale, scale, scale);
        plane.name = "HO" + nec + "_Tip-" + tip + "_Nec-" + nec;
        
        // Alpha is kept at or above 0.4. Tips 84–86 below also keep alpha and colour at or above
        // 0.5.
        if (alpha < 0.4f) alpha = 0.4f;

        switch (tip) {
            case 84: case 85: case 86:
                   if (alpha < 0.5f) alpha = 0.5f;
                   if (r < 0.5f) r = 0.5f;
                   if (g < 0.5f) g = 0.5f; 
                   if (b < 0.5f) b = 0.5f;
                   break;
        }
         
        // Fields are filled before SetActiveRecursively so the component sees them once active.
        plane.AddComponent("O_HO");
        O_HO ho = plane.GetComponent("O_HO") as O_HO;
        ho.tip = tip;
        ho.nec = nec;
        ho.r = r; ho.g = g; ho.b = b;
        ho.x = x; ho.y = y; ho.z = z;
        ho.roll = roll;
        ho.alpha = alpha;
        ho.scale = scale;
        plane.SetActiveRecursively(true);
   }

    void C_HO_Flower (int tip, float x, float y, float roll, float scale2) {
    GameObject plane;
    plane = Instantiate(res.plane) as GameObject;
    plane.transform.parent = gameObject.transform; 
    // Flowers share their object's x and y at fixed z 3. They start at zero scale, and the
    // intended size is passed in scale2.
    plane.transform.localPosition = new Vector3(x, y, 3); 
    plane.transform.localEulerAngles = new Vector3(0, 0, roll);
    plane.transform.localScale = new Vector3(0, 0, 0);
    plane.name = "HO_Flower";
         
    plane.AddComponent("O_HO_Flower");
    O_HO_Flower flower = plane.GetComponent("O_HO_Flower") as O_HO_Flower;
    flower.tip = tip;
    flower.scale2 = scale2; 
      
    plane.SetActiveRecursively(true);
   }  
   
   public static void LookForHOFlower (float x, float y) {
        GameObject go;
        foreach (Transform child in O_Gameplay.level.transform) {
            go = child.gameObject;
            if (go.name == "HO_Flower") {
                // Exact float equality: callers must pass the same x and y that the flower was
                // created with. Every match is reset.
                if (go.transform.localPosition.x == x && go.transform.localPosition.y == y) {
                    O_HO_Flower flower = go.GetComponent("O_HO_Flower") as O_HO_Flower;
                    flower.levelBeh = 0;
                } 
            }
        }    
    }

   private void Start()
   { 
     O_Audio.ChangeGPMusic();
        
     transform.localPosition = new Vector3(0, 0, -15);
     // Reset before loading, because C_HO counts upward from the current value.
     amountNecHO = 0;
     O_Gameplay.endLevel = false;
     levelBeh = 0;
     blackHoleNeed = false;
     
     // Two levels share one task text: levels 1 and 2 use TaskLevel1, level 3 uses TaskLevel2.
     levelTask = (string)text.tips["TaskLevel"+(int)Mathf.Ceil(O_Gameplay.currentLevel / 2f)];

     L_Level();
     // Must follow L_Level, which sets blackHoleNeed while reading tips.
     C_BlackHole(blackHoleNeed);
   } 
    
    void C_BlackHole(bool blackHoleNeed) {
        if (blackHoleNeed) {
             blackHole = Instantiate(res.blackHole) as GameObject;
             blackHole.transform.parent = O_Gameplay.level.transform;
             blackHole.transform.localPosition = new Vector3(0, 0, 5);
        }    
    }
    
    void ZeroVar () {
        amountNecHO = 0;
    }
   
    void L_Level () {
        ZeroVar();
       
        Hashtable hashtable = new Hashtable();   
       
        if (File.Exists(pathToLevelFile)) {
            PListSerializer.LoadPlistFromFile(pathToLevelFile, hashtable);  
           
            int tip, nec;
            float x, y, roll, scale, r, g, b, a;
        
            Hashtable ho = hashtable["HO"] as Hashtable;
        
            // Each object takes exactly ten keys, numbered HO1..HOn without gaps. For example, 30
            // entries give 3 objects, and extra keys are dropped by integer division.
            int amountHO = ho.Count / 10;
          
            for (int i=1; i <= amountHO; i++ ) {
                // Unboxing casts: the stored values must already be int or float, or an
                // InvalidCastException is thrown.
                tip = (int)(ho["HO" + i + "_Tip"]);
                x = (float)ho["HO" + i + "_x"];
                y = (float)ho["HO" + i + "_y"];
                roll = (float)ho["HO" + i + "_Roll"];
                scale = (float)ho["HO" + i + "_Scale"];
                r = (float)ho["HO" + i + "_r"];
                g = (float)ho["HO" + i + "_g"];
                b = (float)ho["HO" + i + "_b"];
                a = (float)ho["HO" + i + "_Alpha"];
                nec = (int)ho["HO" + i + "_Necessary"];
                    
                C_HO (tip, x, y, roll, scale, r, g, b, a, nec);
                
                switch (tip) {
                    case 2: case 3: case 4:
                                  C_HO_Flower (1, x, y, roll, scale);
                                  break;
                    
                    case 54:
                                  C_HO_Flower (2, x, y, roll, scale);
                                  // Tip 54 gets both a flower and the black hole.
                                  blackHoleNeed = true;
                                  break;
                    
                    case 84: 
                                  C_HO_Flower (3, x, y, roll, scale);
                                  break;
                        
                    case 85: 
                                  C_HO_Flower (4, x, y, roll, scale);
                                  break;
                         
                    case 86:
                                  C_HO_Flower (5, x, y, roll, scale);
                                  break;
                                  
                    case 38: 
                                  C_HO_Flower (6, x, y, roll, scale);
                                  break;  
                          
                    case 39: 
                                  C_HO_Flower (7, x, y, roll, scale);
                                  break; 
                                       
                    case 75: case 76: case 81: case 82: case 87: case  53:
                                   blackHoleNeed = true;
                                   break;
                }
            } 
            
            O_M_Console.timeLevel = (float)hashtable ["timeLevel"];
 
       } else {
           print ("O_LevelHO.L_Level(): Level file not found! (" + pathToLevelFile + ")");
       }
       
       // Runs even when the level file is missing.
       O_M_Console.U_M_Console();
     }
}
