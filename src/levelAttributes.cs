/*
 * Runs one level's bookkeeping. Start resets the shared static state, reads settings and upgrades
 * from PlayerPrefs, sets the time scale and fills the module pools that module spawns from. Update
 * turns the character's distance from the spawn point into score, keeps the clock, opens the pause
 * screen and changes the spawn pool as module.SpawnCount climbs. Reaching the end trigger does one
 * of two things. On a normal level it saves score and coins and loads the next numbered level
 * through the loading scene. On the final level it sets levelFinished, so Update starts
 * FinishLevel, which saves totals, shows the score screen and then allows a restart.
 */
using UnityEngine;
using System;
using System.Linq;

using System.Collections;


[System.Serializable]
public class levelAttributes : MonoBehaviour{
 /// <summary>
 /// Looked up by name in Start; Update reads its x position every frame to compute the score.
 /// </summary>
 private GameObject Character;
 /// <summary>
 /// Set only at the end of FinishLevel; from then on the Jump button restarts the run from
 /// Level_01.
 /// </summary>
 private bool ReadyToRestart;
 [NonSerialized]
 public static float VolMusic;
 [NonSerialized]
 public static float VolSound;
 [NonSerialized]
 public static string nextLevelToLoad;
 [NonSerialized]
 public static int startTime;
 [NonSerialized]
 public static float levelTime;
 [NonSerialized]
 public static int minutes;
 [NonSerialized]
 public static int seconds;
 [NonSerialized]
 public static int score;
 /// <summary>
 /// Highest score reached so far; Update only rewrites score when the new value beats it, so moving
 /// back does not lower the score.
 /// </summary>
 private int controlScore;
 private float zeroX;
 [NonSerialized]
 public static int coins;
 /// <summary>
 /// Score and coins carried over from earlier levels of the same run; zeroed on Level_01 and read
 /// from PlayerPrefs otherwise.
 /// </summary>
 [NonSerialized]
 public static int TransferScore;
 [NonSerialized]
 public static int TransferCoins;
 [NonSerialized]
 public static int additionalScore;
 [NonSerialized]
 public static bool HaveKey;
 [NonSerialized]
 public static string thisLevelNameCoins;
 [NonSerialized]
 public static string thisLevelNameTime;
 [NonSerialized]
 public static bool levelFinished;
 [NonSerialized]
 public static bool showButtons;
 [NonSerialized]
 public static bool reachedEnd;
 [NonSerialized]
 public static bool UpgradeCollected;
 public GameObject ScoreScreen;
 public GameObject PauseScreen;
 [NonSerialized]
 public static bool Paused;
 [NonSerialized]
 public static bool DoPause;
 /// <summary>
 /// Guards FinishLevel so Update starts it once after levelFinished turns true.
 /// </summary>
 private bool FinishScreen;
 [NonSerialized]
 public static GameObject[] SpawnWhat;
 [NonSerialized]
 public static GameObject[] SpawnWhatHard;
 [NonSerialized]
 public static GameObject[] SpawnWhatAir;
 [NonSerialized]
 public static GameObject[] SpawnWhatAirStart;
 [NonSerialized]
 public static GameObject[] SpawnWhatAirEnd;
 [NonSerialized]
 public static GameObject[] SpawnWhatBG;
 /// <summary>
 /// Thresholds compared for equality with module.SpawnCount in Update, so each swap repeats every
 /// frame while SpawnCount stays on one. With the defaults the pool goes from easy to simple plus
 /// easy at 12, simple at 20, hard plus simple at 26 and hard at 36.
 /// </summary>
 public int difficulty1 = 12;
 public int difficulty2 = 20;
 public int difficulty3 = 26;
 public int difficulty4 = 36;
 public int defaultCountGround = 1;
 public int defaultCountAir = 1;
 public int CountStep = 4;
 /// <summary>
 /// Multiplied by SpeedMultiplier into Time.timeScale in Start; FinishLevel puts the time scale
 /// back to 1.
 /// </summary>
 public float LevelSpeed = 0.95f;
 private float SpeedMultiplier = 1f;
 public GameObject ZeroPoint;
 public bool finalLevel;
 [NonSerialized]
 public static float ScoreMultiplier = 1f;

 public virtual void Start (){
 ScoreMultiplier = 1;
 Character = GameObject.Find("Character");

 ReadyToRestart = false;

 Paused = false;
 // An Upgrade4 value below 1 ends with a multiplier of 0.85 and any other value keeps 1, giving a
 // time scale of about 0.81 or 0.95 with the default LevelSpeed.
 if (PlayerPrefs.GetInt("Upgrade4") < 1){
  SpeedMultiplier = 0.9f;
  if (PlayerPrefs.GetInt("Upgrade4") < 2)
   SpeedMultiplier = 0.85f;
  }else SpeedMultiplier = 1;

   Time.timeScale = LevelSpeed*SpeedMultiplier;

  //set default state
  showButtons = false;
  // These statics outlive scene loads, so each level start must clear them.
  levelFinished = false;
  FinishScreen = false;
  reachedEnd = false;
  //set start time
  startTime = (int)Time.time;

  // The first level starts a fresh run; later levels pick up what OnTriggerEnter saved before
  // loading them.
  if (Application.loadedLevelName == "Level_01"){
   TransferScore = 0;
   TransferCoins = 0;

  }else{
   TransferScore = PlayerPrefs.GetInt("TransferScore");
   TransferCoins = PlayerPrefs.GetInt("TransferCoins");
  }

  // coins starts at the carried total, so coins minus TransferCoins is what this level added.
  coins = TransferCoins;
  score = 0;

  //get PlayerPrefs info
  VolMusic = PlayerPrefs.GetInt("VolMusic");
  VolSound = PlayerPrefs.GetInt("VolSound");

  //init module vars
  SpawnWhat = GameObject.FindGameObjectsWithTag("EasyModule");
  SpawnWhatHard = GameObject.FindGameObjectsWithTag("HardModule");
  SpawnWhatAir = GameObject.FindGameObjectsWithTag("AirModule");
  SpawnWhatAirStart = GameObject.FindGameObjectsWithTag("AirStartModule");
  SpawnWhatAirEnd = GameObject.FindGameObjectsWithTag("AirEndModule");
  SpawnWhatBG = GameObject.FindGameObjectsWithTag("BGModule");
  // module keeps its counters in statics, so they are reset here before this level spawns
  // anything.
  module.SpawnCount = 0;
  module.BgCoord = new Vector3(0, 0, 0);
  module.groundLevelCount = defaultCountGround;
  module.airLevelCount = defaultCountAir;
  module.step = CountStep;

  ZeroPoint = GameObject.Find("SpawnPoint");
  // A checkpoint destroys this spawn point, so the score keeps its x.
  zeroX = ZeroPoint.transform.position.x;
  // controlScore starts at the spawn x rounded, so score stays 0 until the scaled distance passes
  // that value.
  controlScore = (int)Mathf.Round(ZeroPoint.transform.position.x);
  //Score Multiplier
  if (PlayerPrefs.GetInt("Upgrade6") == 2) ScoreMultiplier = 1.05f;
  if (PlayerPrefs.GetInt("Upgrade6") == 3) ScoreMultiplier = 1.1f;


 }

 public virtual void Update (){

  //Calculating Score
  if ((Character.transform.position.x - zeroX) * ScoreMultiplier + additionalScore > controlScore){
   if (Mathf.Round(Character.transform.position.x - zeroX) > 0)
    score = (int)(Mathf.Round(Character.transform.position.x - zeroX) * ScoreMultiplier + additionalScore);
   else score = 0;
   controlScore = score;
  }

  if (!levelFinished){
   //Calculating Time
   levelTime = Time.time - startTime;
   minutes = (int)(levelTime/60);
   seconds = (int)(levelTime%60);
  }else if (!FinishScreen)
   StartCoroutine(FinishLevel());

  // Escape is ignored for the first 3.5 seconds after load, while paused and once the level is
  // finished.
  if (!levelFinished && Input.GetKeyDown (KeyCode.Escape) && !Paused && Time.timeSinceLevelLoad > 3.5f){
   Instantiate(PauseScreen, transform.position, Quaternion.Euler(0, 0, 0));
   Paused = true;
  }

  // DoPause is a public request flag; it is cleared after one attempt whether or not DoPauseF
  // opened the screen.
  if (DoPause && !Paused){
   DoPauseF();
   DoPause = false;
  }

  // Restart always goes back to Level_01 through the loading scene, passing the level name in the
  // PlayerPrefs key levelToLoad.
  if (ReadyToRestart && Input.GetButtonDown("Jump")){
   PlayerPrefs.SetString ("levelToLoad", "Level_01");
   Application.LoadLevel("loading");
  }

  //Changing difficulty
  if (module.SpawnCount == difficulty1)
   SpawnWhat = GameObject.FindGameObjectsWithTag("SimpleModule").Concat(GameObject.FindGameObjectsWithTag("EasyModule")).ToArray();
  if (module.SpawnCount == difficulty2)
   SpawnWhat = GameObject.FindGameObjectsWithTag("SimpleModule");
  if (module.SpawnCount == difficulty3)
   SpawnWhat = GameObject.FindGameObjectsWithTag("HardModule").Concat(GameObject.FindGameObjectsWithTag("SimpleModule")).ToArray();
  if (module.SpawnCount == difficulty4)
   SpawnWhat = GameObject.FindGameObjectsWithTag("HardModule");

 }

 //Loading next level
 public virtual IEnumerator OnTriggerEnter(Collider hit) {
  print (""+minutes+"."+seconds);
  // Runs as a coroutine, so the trigger returns at the yield and the save and scene load happen
  // 1.2 seconds later.
  if (hit.gameObject.tag == "Player" && !finalLevel){
   reachedEnd = true;
   // The end-of-level bonus is added before the wait, so it is part of the saved TransferScore;
   // controlScore takes it too, so Update does not count it away.
   if (PlayerPrefs.GetInt("Upgrade5") == 2)
    score += 200;
   if (PlayerPrefs.GetInt("Upgrade5") == 3)
    score += 500;
   controlScore = score;
   yield return new WaitForSeconds(1.2f);

   //Creating the name of the next level
   // The scene must be named "Level_" plus an integer or int.Parse throws. Example: Level_09
   // becomes Level_10, and Level_03 becomes Level_04.
   string NextLevel = Application.loadedLevelName;
   NextLevel = NextLevel.Replace("Level_", string.Empty);
   NextLevel = ((int.Parse(NextLevel)+1)+"");
   // Numbers below 10 get a leading zero; larger ones keep all their digits, so Level_99 becomes
   // Level_100.
   if (int.Parse(NextLevel) < 10)
    NextLevel = "0"+NextLevel;
   NextLevel = "Level_"+NextLevel;

   // Adds only this level's coins to the bank. Example: TransferCoins 30 and coins 45 add 15 to
   // Coins, then TransferCoins becomes 45 for the next level.
   PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + coins - TransferCoins );
   // TransferScore accumulates across levels because score restarts at 0 in the next level's
   // Start.
   PlayerPrefs.SetInt("TransferScore", score+TransferScore );
   PlayerPrefs.SetInt("TransferCoins", coins);
   PlayerPrefs.SetString ("levelToLoad", NextLevel);
   Application.LoadLevel("loading");
  }
  // On the final level the trigger only flags the end; Update then starts FinishLevel.
  if (hit.gameObject.tag == "Player" && finalLevel) levelFinished = true;
 }

 public virtual IEnumerator FinishLevel(){
  // Quarters VolMusic for the rest of the level.
  VolMusic /= 4;
  module.SpawnCount = 0;
  module.groundLevelCount = 1;
  module.airLevelCount = 1;
  module.DoorModuleNumber = 101;

  // Restores normal speed, which also makes the 2-second wait below last 2 real seconds.
  Time.timeScale = 1;

  // Both flags are set before the first yield, so Update does not start a second FinishLevel on
  // the next frame.
  FinishScreen = true;
  levelFinished = true;
  //Save Stuff
  PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + coins - TransferCoins );
  // The final total counts each coin as one point, and HighScore is only replaced by a strictly
  // greater total.
  PlayerPrefs.SetInt("CurrentScore", score+coins+TransferScore);
  if (PlayerPrefs.GetInt("HighScore") < score+coins+TransferScore){
   PlayerPrefs.SetInt("HighScore", score+coins+TransferScore);
   PlayerPrefs.SetInt("RandomNum", Mathf.RoundToInt((score+coins+TransferScore-234)/3));
  }
  //To new level
  PlayerPrefs.SetInt("TransferScore", 0);
  PlayerPrefs.SetInt("TransferCoins", 0);

  Instantiate(ScoreScreen, transform.position, Quaternion.Euler(0, 0, 0));
  GameObject ScreenObject = GameObject.Find("Character");
  if (ScreenObject == null){
   print("shit happens");
   Instantiate(ScoreScreen, transform.position, Quaternion.Euler(0, 0, 0));
  }
  print ("finish_screen");

  yield return new WaitForSeconds(2);
  print ("1 second passed");

  if (ScreenObject == null){
   print("shit happens");
   Instantiate(ScoreScreen, transform.position, Quaternion.Euler(0, 0, 0));
  }

  //Can press button and restart
  ReadyToRestart = true;
  print ("ready to restart");
 }

 public virtual void DoPauseF(){
  // Same conditions as the Escape check in Update, so a request through DoPause cannot open a
  // second pause screen.
  if (!levelFinished && !Paused && Time.timeSinceLevelLoad > 3.5f){
   Instantiate(PauseScreen, transform.position, Quaternion.Euler(0, 0, 0));
   Paused = true;
  }
 }
}
