/*
 * Drives the game's screen flow and match lifecycle by switching scene objects, UI canvases and
 * cameras on and off. It has one public method per screen (main menu, wrestler selection, store,
 * level selection, campaign, training), and each one hides the other screens and picks a music
 * clip. Starting a match runs a timed chain of Invoke calls that moves from an orbiting camera
 * through player and enemy entrance dances and walks into the fight, then shows round overlays.
 * Wrestler, enemy, level and coin state lives in PlayerPrefs keys shared with other scripts, and
 * arrays of wrestler objects are shown one at a time by index. A static reference lets other
 * scripts, such as the selection screen, reach the active instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchManagerScript : MonoBehaviour
{
    public GameObject WrestlingCamera;
   

    public GameObject  PlayerSelection;
    public GameObject  PlayerSelectionCamera;
    public GameObject  PlayerselectionScriptobject;

    public GameObject  MMsumowresltersCamera;
    public GameObject  MainMenuSumowrestlers;

    public GameObject EntranceCamera;
    public GameObject Campaignwreslters;
    public GameObject youwintext;
    public GameObject youlostext;
    public GameObject ko;
    public GameObject Doubleko;
    public GameObject round1;
    public GameObject round2;
    public GameObject round3;
    public Transform Cameraposition;
    public GameObject playerwalk;
    public GameObject PlayerDance;
    public GameObject Match;
    public GameObject videomanager;
    public GameObject swipedetect;
    public GameObject entrancecamerapostion;
    public GameObject TapbuttonUI;
    public GameObject Training;
    public GameObject TrainingUI;
    public GameObject TrainingcompleteUI;
    public GameObject MainMenuUI;
    public GameObject PlayerSelectionUI;
    public GameObject LevelSelectionUI;
    public GameObject LevelsDisplayUI;
    public GameObject CampaignUI;
    public GameObject DailyChallengeUI;
    public GameObject GamePlayUI;
    public GameObject LevelCompleteUI;
    public GameObject StoreUI;
    
    /// <summary>
    /// Assigned to the running instance in Start; PlayerSelection.buyselect reaches MainMenu,
    /// DonthaveCoins and playercost through it.
    /// </summary>
    public static MatchManagerScript mms;
    /// <summary>
    /// Indexed by the same wrestler number that PlayerSelection stores under clipno, and read there
    /// when buying.
    /// </summary>
    public int[] playercost;
    /// <summary>
    /// Coin reward per level, indexed by PlayerPrefs SelectedLevel in gameOver; every selectable
    /// level needs an entry or the lookup throws.
    /// </summary>
    public int[] levelcoins;
    /// <summary>
    /// SelectedPlayerDisplay shows one of these at a time, at the index stored under
    /// selectedplayer.
    /// </summary>
    public GameObject[] SelectedPlayers;
    public GameObject[] Playercampaignwrestlers;
    public GameObject[] Enemycampaignwrestlers;
    public GameObject[] PlayercampaignwrestlersBoards;
    public GameObject[] EnemycampaignwrestlersBoards;
    /// <summary>
    /// Static, so it can be set without a reference; levelselect shows the levelselectUI entry at
    /// this index.
    /// </summary>
    public static int levelcount;
    /// <summary>
    /// GameStart resets this to 0; gameOver treats exactly 1 as a win and any other value as a
    /// loss.
    /// </summary>
    public static int levelresult;
    public GameObject[] levelselectUI;
    //SOUND
    public GameObject BGM;
    public GameObject crosspromotion;
    /// <summary>
    /// Filled from BGM in Start, so BGM needs at least two AudioSource components. Index 0 carries
    /// the screen music and its clip changes per screen. Index 1 is enabled only by GameStart.
    /// </summary>
    public AudioSource[] audiosources;
    /// <summary>
    /// Plays the match cues (start, round and KO clips) apart from the two music sources, so a cue
    /// never replaces the music.
    /// </summary>
    public AudioSource gameplayaudiosource;
    public AudioClip mainmenusound;
    public AudioClip levelselectionsound;
    public AudioClip Gameplaysound;
    public AudioClip wrestlerselectionsound;
    public AudioClip gamestartsound;
    public AudioClip round1fight;
    public AudioClip round2fight;
    public AudioClip round3fight;
    public AudioClip kosound;
    public AudioClip doublekosound;
    /// <summary>
    /// All these arrays are indexed by wrestler number and shared by both sides: selectedplayer
    /// picks the player's model and EnemySelected picks the enemy's from the same array.
    /// </summary>
    public GameObject[] playerwalkers;
    public GameObject[] playerdance;
    public GameObject[] playergameplay;
    public GameObject[] playergameplaybelt;
    public GameObject[] Enemygameplay;
    public GameObject[] Enemygameplaybelt;
    private string levelname;
    /// <summary>
    /// Each screen method sets this; enemycampaign, gameOver, continueButton and HomeButton read it
    /// to decide opponents, rewards and where to go next.
    /// </summary>
    public GameMode gamemode;
    public enum GameMode
    {
        None,
        Tournment,
        Campaign,
        DailyChallenge,
        Training
    }
    /// <summary>
    /// Set back to 0 by MatchStart at the start of each fight.
    /// </summary>
    public int matchcount;
    // Start is called before the first frame update
    void Start()
    {
        gamemode = GameMode.None;
      
        // audiosources has to be filled before MainMenu runs, because MainMenu indexes it straight
        // away.
        audiosources=BGM.GetComponents<AudioSource>();
        mms = this;
        MainMenu();
     
    }

    /// <summary>
    /// Shows the main menu. It restarts music source 0 with the menu clip, turns source 1 off and
    /// hides every other screen, camera and match object. HomeButton and buyselect also use it as
    /// the way back.
    /// </summary>
    public void MainMenu()
    {
        audiosources[0].volume = 0.8f;
        audiosources[1].volume = 0.3f;

        audiosources[0].enabled = true;
        audiosources[0].clip = mainmenusound;
        audiosources[1].enabled=false;
        audiosources[0].Play();

        // Refreshes the displayed wrestler, so a selection just made on the selection screen shows
        // on return.
        SelectedPlayerDisplay();
        Campaignwreslters.SetActive(false);
        CampaignUI.SetActive(false);
        DailyChallengeUI.SetActive(false);

        //canvas
        GamePlayUI.SetActive(false);
        MainMenuUI.SetActive(true);
        Training.SetActive(false);
        TrainingUI.SetActive(false);
        TrainingcompleteUI.SetActive(false);

        crosspromotion.SetActive(true);
        videomanager.SetActive(true);
        LevelCompleteUI.SetActive(false);
        StoreUI.SetActive(false);
        //sumowrestlers
        MainMenuSumowrestlers.SetActive(true);
        MMsumowresltersCamera.SetActive(true);

        PlayerSelectionUI.SetActive(false);
        LevelSelectionUI.SetActive(false);
        LevelsDisplayUI.SetActive(false);

        //gameobjects
        EntranceCamera.SetActive(false);
        EntranceCamera.GetComponent<rotatearound>().enabled=false;
        PlayerSelection.SetActive(false);
        PlayerSelectionCamera.SetActive(false);
        PlayerselectionScriptobject.SetActive(false);

        WrestlingCamera.SetActive(false);
        PlayerDance.SetActive(false);
         playerwalk.SetActive(false);
         WrestlingCamera.SetActive(false);
         Match.SetActive(false);
    }
    /// <summary>
    /// Shows the wrestler selection objects and sets gamemode back to None, so HomeButton and
    /// continueButton take none of their mode branches until another mode is chosen.
    /// </summary>
    public void Wrestlerselection()
    {
        audiosources[0].volume = 0.8f;
        audiosources[1].volume = 0.3f;
        gamemode = GameMode.None;

        audiosources[0].enabled = true;
        audiosources[0].clip = wrestlerselectionsound;
        audiosources[0].Play();
        audiosources[1].enabled=false;
        //canvas
        MainMenuUI.SetActive(false);
             crosspromotion.SetActive(false);
        videomanager.SetActive(false);
        Campaignwreslters.SetActive(false);
        CampaignUI.SetActive(false);
        DailyChallengeUI.SetActive(false);
        //sumowrestlers
        MainMenuSumowrestlers.SetActive(false);
        MMsumowresltersCamera.SetActive(false);
        Training.SetActive(false);
        TrainingUI.SetActive(false);
        TrainingcompleteUI.SetActive(false);
        PlayerSelectionUI.SetActive(true);
        LevelSelectionUI.SetActive(false);
        LevelsDisplayUI.SetActive(false);
        EntranceCamera.SetActive(false);
        LevelCompleteUI.SetActive(false);
        StoreUI.SetActive(false);
        //gameobjects
        PlayerSelection.SetActive(true);
        PlayerSelectionCamera.SetActive(true);
        PlayerselectionScriptobject.SetActive(true);

        WrestlingCamera.SetActive(false);
        PlayerDance.SetActive(false);
         playerwalk.SetActive(false);
         WrestlingCamera.SetActive(false);

        GamePlayUI.SetActive(false);
        Match.SetActive(false);

    }
    /// <summary>
    /// Opens the store. It sets gamemode to Tournment, the same as Tournment() does, so a later
    /// gameOver or continueButton follows the tournament path.
    /// </summary>
    public void store()
    {
        audiosources[0].volume = 0.8f;
        audiosources[1].volume = 0.3f;
        gamemode = GameMode.Tournment;

        audiosources[0].enabled = true;
          audiosources[0].clip = levelselectionsound;
          audiosources[0].Play();
        audiosources[1].enabled=false;

        MainMenuUI.SetActive(false);
              crosspromotion.SetActive(false);
        videomanager.SetActive(false);
             Campaignwreslters.SetActive(false);
        CampaignUI.SetActive(false);
        DailyChallengeUI.SetActive(false);
        Training.SetActive(false);
        TrainingUI.SetActive(false);
        TrainingcompleteUI.SetActive(false);
        MainMenuSumowrestlers.SetActive(false);
        LevelCompleteUI.SetActive(false);
        StoreUI.SetActive(true);
        MMsumowresltersCamera.SetActive(false);
        PlayerSelectionUI.SetActive(false);
        LevelSelectionUI.SetActive(false);
        LevelsDisplayUI.SetActive(false);
        EntranceCamera.SetActive(false);

        PlayerSelection.SetActive(false);
        PlayerSelectionCamera.SetActive(false);
        PlayerselectionScriptobject.SetActive(false);

        WrestlingCamera.SetActive(false);
        PlayerDance.SetActive(false);
         playerwalk.SetActive(false);
         WrestlingCamera.SetActive(false);

         GamePlayUI.SetActive(false);
         Match.SetActive(false);
    }
     /// <summary>
     /// Opens level selection in tournament mode. After a win, gameOver pays levelcoins for
     /// SelectedLevel and may unlock the next level.
     /// </summary>
     public void Tournment()
    {
        audiosources[0].volume = 0.8f;
        audiosources[1].volume = 0.3f;
        gamemode = GameMode.Tournment;

        audiosources[0].enabled = true;
          audiosources[0].clip = levelselectionsound;
          audiosources[0].Play();
        audiosources[1].enabled=false;

        MainMenuUI.SetActive(false);
              crosspromotion.SetActive(false);
        videomanager.SetActive(false);
             Campaignwreslters.SetActive(false);
        CampaignUI.SetActive(false);
        Training.SetActive(false);
        TrainingUI.SetActive(false);
        TrainingcompleteUI.SetActive(false);
        DailyChallengeUI.SetActive(false);
        MainMenuSumowrestlers.SetActive(false);
        LevelCompleteUI.SetActive(false);
        StoreUI.SetActive(false);
        MMsumowresltersCamera.SetActive(false);
        PlayerSelectionUI.SetActive(false);
        LevelSelectionUI.SetActive(true);
        LevelsDisplayUI.SetActive(true);
        EntranceCamera.SetActive(false);

        PlayerSelection.SetActive(false);
        PlayerSelectionCamera.SetActive(false);
        PlayerselectionScriptobject.SetActive(false);

        WrestlingCamera.SetActive(false);
        PlayerDance.SetActive(false);
        WrestlingCamera.SetActive(false);

         GamePlayUI.SetActive(false);
         Match.SetActive(false);
    }
    /// <summary>
    /// Opens the campaign board with the player's wrestler and one opponent. It sets gamemode to
    /// DailyChallenge, which makes enemycampaign draw a random opponent.
    /// </summary>
    public void Campaign()
    {
        audiosources[0].volume = 0.8f;
        audiosources[1].volume = 0.5f;
         gamemode = GameMode.DailyChallenge;

        audiosources[0].enabled = true;
          audiosources[0].clip = levelselectionsound;
          audiosources[0].Play();
        audiosources[1].enabled=false;

        MainMenuUI.SetActive(false);
              crosspromotion.SetActive(false);
        videomanager.SetActive(false);
             Campaignwreslters.SetActive(true);
        CampaignUI.SetActive(true);
        DailyChallengeUI.SetActive(false);
        StoreUI.SetActive(false);
        Training.SetActive(false);
        TrainingUI.SetActive(false);
        TrainingcompleteUI.SetActive(false);
        MainMenuSumowrestlers.SetActive(false);
        MMsumowresltersCamera.SetActive(false);
        PlayerSelectionUI.SetActive(false);
        LevelSelectionUI.SetActive(false);
        LevelsDisplayUI.SetActive(false);
        LevelCompleteUI.SetActive(false);
        EntranceCamera.SetActive(false);

        PlayerSelection.SetActive(false);
        PlayerSelectionCamera.SetActive(false);
        PlayerselectionScriptobject.SetActive(false);

        WrestlingCamera.SetActive(false);
        PlayerDance.SetActive(false);
        WrestlingCamera.SetActive(false);
         Match.SetActive(false);
         GamePlayUI.SetActive(false);
         // Because gamemode is already DailyChallenge, enemycampaign replaces this 0 with a random
         // index right away.
         PlayerPrefs.SetInt("CampaignEnemy",0);
         // enemycampaign reads gamemode, so gamemode has to be assigned before this call.
         enemycampaign();
         PlayerCampaigns();
        
    }
    /// <summary>
    /// Opens the training scene. With gamemode Training, enemycampaign keeps the stored
    /// CampaignEnemy instead of drawing a new one.
    /// </summary>
    public void TrainingGameplay()
    {
       audiosources[0].volume = 0.8f;
        audiosources[1].volume = 0.3f;
         gamemode = GameMode.Training;

        audiosources[0].enabled = true;
          audiosources[0].clip = levelselectionsound;
          audiosources[0].Play();
        audiosources[1].enabled=false;

        MainMenuUI.SetActive(false);
              crosspromotion.SetActive(false);
        videomanager.SetActive(false);
         
        CampaignUI.SetActive(false);
        DailyChallengeUI.SetActive(false);
        MainMenuSumowrestlers.SetActive(false);
        MMsumowresltersCamera.SetActive(false);
        PlayerSelectionUI.SetActive(false);
        LevelSelectionUI.SetActive(false);
        LevelsDisplayUI.SetActive(false);
        EntranceCamera.SetActive(false);
        LevelCompleteUI.SetActive(false);
        StoreUI.SetActive(false);

        PlayerSelection.SetActive(false);
        PlayerSelectionCamera.SetActive(false);
        PlayerselectionScriptobject.SetActive(false);

        WrestlingCamera.SetActive(false);
        PlayerDance.SetActive(false);
         Training.SetActive(true);
         TrainingUI.SetActive(true);
         TrainingcompleteUI.SetActive(false);

         WrestlingCamera.SetActive(false);
         Match.SetActive(false);
         GamePlayUI.SetActive(false);
         enemycampaign();
         PlayerCampaigns();
        
    }
    /// <summary>
    /// Starts the pre-match sequence. It resets the entrance camera to its orbit pose, clears
    /// levelresult and starts both music sources. Each step then schedules the next with Invoke by
    /// method name, so renaming any step method breaks the chain; nothing in this class cancels
    /// these timers.
    /// </summary>
    public void GameStart()
    {
        audiosources[0].volume = 0.5f;
        audiosources[1].volume = 0.3f;
        Campaignwreslters.SetActive(false);

        // Wide 50-degree view for the orbit; PlayercameraEnabled narrows it to 30 for the animated
        // entrance shot.
        EntranceCamera.GetComponent<Camera>().fieldOfView=50;
     ResetCameraaround();
        // Cleared so a result left over from the previous match does not count as a win.
        levelresult=0;

        audiosources[0].enabled = true;
          audiosources[0].clip = Gameplaysound;

          audiosources[1].enabled = true;

        audiosources[0].Play();
        audiosources[1].Play();

        EntranceCamera.GetComponent<rotatearound>().enabled = true;
        LevelSelectionUI.SetActive(false);
        LevelsDisplayUI.SetActive(false);
        EntranceCamera.SetActive(true);
        PlayerSelection.SetActive(false);
        LevelCompleteUI.SetActive(false);
        StoreUI.SetActive(false);

        PlayerSelectionCamera.SetActive(false);
        PlayerselectionScriptobject.SetActive(false);

        WrestlingCamera.SetActive(false);
         // Timeline from GameStart: player dance at 5 s, player walk at 10 s, enemy dance at 15 s,
         // enemy walk at 20 s, match start at 25 s and the round 1 banner at 28 s.
         Invoke("PlayercameraEnabled", 5);
        PlayerDance.SetActive(false);
         WrestlingCamera.SetActive(false);

          GamePlayUI.SetActive(false);
         
         Match.SetActive(false);


    }
    /// <summary>
    /// Shows the player's dance model and hands the entrance camera from the orbit script to its
    /// Animator's CameraEntrance state.
    /// </summary>
    void PlayercameraEnabled()
    {
	playerfordance(PlayerPrefs.GetInt("selectedplayer"));
	 audiosources[0].volume = 0.5f;
        audiosources[1].volume = 0.3f;
	  EntranceCamera.GetComponent<Camera>().fieldOfView=30;
	  // The orbit script is switched off before the Animator starts, so only the Animator moves
	  // the camera during the clip.
	  EntranceCamera.GetComponent<rotatearound>().enabled = false;
        EntranceCamera.GetComponent<Animator>().enabled = true;
        EntranceCamera.GetComponent<Animator>().Play("CameraEntrance");
        PlayerSelection.SetActive(false);
        PlayerSelectionCamera.SetActive(false);
        PlayerselectionScriptobject.SetActive(false);
	
        PlayerDance.SetActive(true);
         playerwalk.SetActive(false);
         LevelCompleteUI.SetActive(false);
          StoreUI.SetActive(false);
         WrestlingCamera.SetActive(false);
         Match.SetActive(false);
         GamePlayUI.SetActive(false);
         Invoke("PlayerWalk", 5);

    }
    /// <summary>
    /// Hides the dance and the entrance camera and shows the player's walker; playerforwalk also
    /// calls restart on that walker's movementscript.
    /// </summary>
    void PlayerWalk()
    {
    	playerforwalk(PlayerPrefs.GetInt("selectedplayer"));
        playerwalk.SetActive(true);
        PlayerDance.SetActive(false);

         EntranceCamera.GetComponent<Animator>().enabled = false;
        EntranceCamera.SetActive(false);
        PlayerSelection.SetActive(false);
        PlayerSelectionCamera.SetActive(false);
        PlayerselectionScriptobject.SetActive(false);
        StoreUI.SetActive(false);

         WrestlingCamera.SetActive(false);
          LevelCompleteUI.SetActive(false);
         Match.SetActive(false);
         GamePlayUI.SetActive(false);
         Debug.Log("Playerwalking");
         Invoke("EnemyEntrance", 5);

    }
    /// <summary>
    /// Reuses the PlayerDance container and the playerdance array for the enemy. It swaps the
    /// active model to the EnemySelected index and replays the camera with the sumowrestlerDance
    /// state.
    /// </summary>
    void EnemyEntrance()
    {
    	playerfordance(PlayerPrefs.GetInt("EnemySelected"));
        EntranceCamera.SetActive(true);
          EntranceCamera.GetComponent<Animator>().enabled = true;
        EntranceCamera.GetComponent<Animator>().Play("sumowrestlerDance");
        playerwalk.SetActive(false);
        PlayerDance.SetActive(true);
        
        LevelCompleteUI.SetActive(false);
        StoreUI.SetActive(false);
        PlayerSelection.SetActive(false);
        PlayerSelectionCamera.SetActive(false);
        PlayerselectionScriptobject.SetActive(false);

         WrestlingCamera.SetActive(false);
         Match.SetActive(false);
         GamePlayUI.SetActive(false);
         Invoke("EnemyWalk", 5);
         Debug.Log("EnemyEntrance");

    }
    /// <summary>
    /// Same as PlayerWalk but for the EnemySelected index. Because the walker array is shared, the
    /// player's walker is hidden here unless both indices are equal.
    /// </summary>
    void EnemyWalk()
    {
    	playerforwalk(PlayerPrefs.GetInt("EnemySelected"));
        playerwalk.SetActive(true);
        PlayerDance.SetActive(false);

         EntranceCamera.GetComponent<Animator>().enabled = false;
        EntranceCamera.SetActive(false);
        PlayerSelection.SetActive(false);
        StoreUI.SetActive(false);
        PlayerSelectionCamera.SetActive(false);
      
        PlayerselectionScriptobject.SetActive(false);

         WrestlingCamera.SetActive(false);
         Match.SetActive(false);
         GamePlayUI.SetActive(false);
         Invoke("MatchStart", 5);
         Debug.Log("EnemyWalking");

    }
    /// <summary>
    /// Lowers both music sources to 0.2 while the start cue plays at full volume. It then shows the
    /// tap button, match, wrestling camera and gameplay UI, and schedules the round 1 banner 3
    /// seconds later.
    /// </summary>
    void MatchStart()
    {
        audiosources[0].volume = 0.2f;
        audiosources[1].volume = 0.2f;
        TapbuttonUI.SetActive(true);
        matchcount=0;
        gameplayaudiosource.volume = 1f;
        gameplayaudiosource.clip = gamestartsound;
        gameplayaudiosource.Play();
        Invoke("round1display", 3);
    	playerwalk.SetActive(false);
        PlayerDance.SetActive(false);

        EntranceCamera.GetComponent<Animator>().enabled = false;
        EntranceCamera.SetActive(false);
        PlayerSelection.SetActive(false);
        PlayerSelectionCamera.SetActive(false);
        StoreUI.SetActive(false);
        PlayerselectionScriptobject.SetActive(false);

         WrestlingCamera.SetActive(true);
         Match.SetActive(true);
         GamePlayUI.SetActive(true);
        Debug.Log("matchStart");


    }
    /// <summary>
    /// Puts the entrance camera back at the Cameraposition pose before the orbit resumes. The
    /// Animator is disabled first, because an enabled Animator that animates the transform would
    /// overwrite the position written here.
    /// </summary>
    void ResetCameraaround()
    {
    EntranceCamera.GetComponent<Animator>().enabled = false;
    EntranceCamera.transform.position=Cameraposition.position;
    EntranceCamera.transform.rotation=Quaternion.Euler(Cameraposition.eulerAngles.x,Cameraposition.eulerAngles.y,Cameraposition.eulerAngles.z);

    EntranceCamera.GetComponent<rotatearound>().enabled = true;
    }
    /// <summary>
    /// Hides every preview and shows the one at selectedplayer. GetInt returns 0 for a missing key,
    /// so the first entry shows before any selection is made. An index at or past the array length
    /// throws.
    /// </summary>
    public void SelectedPlayerDisplay()
    {
    	foreach (GameObject g in SelectedPlayers) {
            g.SetActive(false);
        }
        SelectedPlayers[PlayerPrefs.GetInt("selectedplayer")].SetActive(true);
    }
   
    /// <summary>
    /// buyselect calls this when the coin check fails; its body is empty.
    /// </summary>
    public void DonthaveCoins()
    {
    }
    /// <summary>
    /// Shows only the level panel at the static levelcount index; for example, levelcount 2 shows
    /// levelselectUI[2].
    /// </summary>
    public void levelselect()
    {
    	 foreach (GameObject g in levelselectUI) {
            g.SetActive(false);
        }
        levelselectUI[levelcount].SetActive(true);
    }
    

    /// <summary>
    /// Hides every dance model and shows the one at the given index. The player and the enemy share
    /// this array, so each call hides the other side's model.
    /// </summary>
    public void playerfordance(int selectedplayer)
    {
        foreach(GameObject wrestler in playerdance)
        {
            wrestler.SetActive(false);
        }
        playerdance[selectedplayer].SetActive(true);
    }
    /// <summary>
    /// Works the same way for walkers and also calls restart on the chosen walker's movementscript,
    /// so every walker that can be picked needs that component.
    /// </summary>
    public void playerforwalk(int selectedplayer)
    {
        foreach(GameObject wrestler in playerwalkers)
        {
            wrestler.SetActive(false);
        }
        playerwalkers[selectedplayer].SetActive(true);
        playerwalkers[selectedplayer].GetComponent<movementscript>().restart();
    }
    /// <summary>
    /// Hides all walkers and calls restart on the selected player's walker without activating it
    /// again.
    /// </summary>
    public void playerwalkreset()
    {
        foreach(GameObject wrestler in playerwalkers)
        {
            wrestler.SetActive(false);
        }
        playerwalkers[PlayerPrefs.GetInt("selectedplayer")].GetComponent<movementscript>().restart();
    }
    /// <summary>
    /// Shows the player's wrestler and its board on the campaign screen, both picked by
    /// selectedplayer, so the two arrays must line up by index.
    /// </summary>
    public void PlayerCampaigns()
    {
        foreach(GameObject wrestler in Playercampaignwrestlers)
        {
            wrestler.SetActive(false);
        }
         foreach (GameObject g in PlayercampaignwrestlersBoards)
        {
            g.SetActive(false);
        }
         Playercampaignwrestlers[PlayerPrefs.GetInt("selectedplayer")].SetActive(true);
         PlayercampaignwrestlersBoards[PlayerPrefs.GetInt("selectedplayer")].SetActive(true);
    }
    /// <summary>
    /// Shows the opponent and its board at CampaignEnemy; a new index is drawn first only in
    /// DailyChallenge mode.
    /// </summary>
    public void enemycampaign()
    {
        foreach(GameObject wrestler in Enemycampaignwrestlers)
        {
            wrestler.SetActive(false);
        }
         foreach (GameObject g in EnemycampaignwrestlersBoards)
        {
            g.SetActive(false);
        }
        if(gamemode==GameMode.DailyChallenge)
        {
          // The int overload excludes the upper bound, so this stores 0 to 9, and both enemy
          // campaign arrays need at least ten entries.
          PlayerPrefs.SetInt("CampaignEnemy",UnityEngine.Random.RandomRange(0,10)) ; 
      }
       Enemycampaignwrestlers[PlayerPrefs.GetInt("CampaignEnemy")].SetActive(true);
       EnemycampaignwrestlersBoards[PlayerPrefs.GetInt("CampaignEnemy")].SetActive(true);
    }
    /// <summary>
    /// Starts a match against the opponent on the board. CampaignEnemy is copied into EnemySelected
    /// first, because GamePlayReset and the entrance steps read EnemySelected.
    /// </summary>
    public void Fight()
    {
        CampaignUI.SetActive(false);
        DailyChallengeUI.SetActive(false);
       Debug.Log("Fight Set"); 
        PlayerPrefs.SetInt("EnemySelected",PlayerPrefs.GetInt("CampaignEnemy"));
        GamePlayReset();
        GameStart();
    }
    /// <summary>
    /// Ends a match and shows the result panel. On a win it sets CurrentLevelCoins by mode, adds 1
    /// to Matcheswin and adds CurrentLevelCoins to TotalCoins. On a loss it only stores levelcoins
    /// for SelectedLevel in CurrentLevelCoins, and nothing is paid.
    /// </summary>
    public void gameOver()
    {
        GamePlayUI.SetActive(false);
        if(levelresult==1)
        {
            if(gamemode==GameMode.Campaign)
            {
                 PlayerPrefs.SetInt("CurrentLevelCoins",1000)  ;  

            }
            else if(gamemode==GameMode.Tournment)
            {
                PlayerPrefs.SetInt("CurrentLevelCoins",levelcoins[PlayerPrefs.GetInt("SelectedLevel")])  ;  
                 // The highest unlocked level is kept per wrestler. Example: wrestler 1 wins level
                 // 2 while HighestLevel1 is 2, so it becomes 3; winning level 1 again leaves it at
                 // 3.
                 levelname="HighestLevel"+PlayerPrefs.GetInt("selectedplayer");
                 if(PlayerPrefs.GetInt("SelectedLevel")>=PlayerPrefs.GetInt(levelname))
                {
                    PlayerPrefs.SetInt(levelname,PlayerPrefs.GetInt("SelectedLevel")+1);
                }

            }
            else if(gamemode==GameMode.DailyChallenge)
            {
                PlayerPrefs.SetInt("CurrentLevelCoins",1000)  ;  

            }
           
             PlayerPrefs.SetInt("Matcheswin",PlayerPrefs.GetInt("Matcheswin")+1)  ;  
            // In Training or None mode no branch above sets CurrentLevelCoins, so the value stored
            // by an earlier match is what gets added here.
            PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+PlayerPrefs.GetInt("CurrentLevelCoins"))  ;  


            youwintext.SetActive(true);
            youlostext.SetActive(false);

        }
         else
        {
             PlayerPrefs.SetInt("CurrentLevelCoins",levelcoins[PlayerPrefs.GetInt("SelectedLevel")])  ;  
            youwintext.SetActive(false);
            youlostext.SetActive(true);
        }
        LevelCompleteUI.SetActive(true);
        Match.SetActive(false);
    }
    /// <summary>
    /// Prepares the models before GameStart. The dance and walk calls run for the player and then
    /// the enemy, so afterwards only the enemy's dance and walk models stay active. It then
    /// activates exactly one enemy and one player fight model, each with its belt.
    /// </summary>
    public void GamePlayReset()
    {
         playerfordance(PlayerPrefs.GetInt("selectedplayer"));
        playerforwalk(PlayerPrefs.GetInt("selectedplayer"));
        playerfordance(PlayerPrefs.GetInt("EnemySelected"));
        playerforwalk(PlayerPrefs.GetInt("EnemySelected"));
        foreach(GameObject wrestler in Enemygameplay)
        {
            wrestler.SetActive(false);
        }
        foreach (GameObject g in Enemygameplaybelt)
        {
            g.SetActive(false);
        }
         Enemygameplay[PlayerPrefs.GetInt("EnemySelected")].SetActive(true);
         Enemygameplaybelt[PlayerPrefs.GetInt("EnemySelected")].SetActive(true);

         Debug.Log("Enemygameplay"+PlayerPrefs.GetInt("EnemySelected"));
         foreach(GameObject wrestler in playergameplay)
        {
            wrestler.SetActive(false);
        }
         foreach (GameObject g in playergameplaybelt)
        {
            g.SetActive(false);
        }
         playergameplay[PlayerPrefs.GetInt("selectedplayer")].SetActive(true);
         playergameplaybelt[PlayerPrefs.GetInt("selectedplayer")].SetActive(true);
         Debug.Log("playergameplay"+PlayerPrefs.GetInt("selectedplayer"));

    }
    /// <summary>
    /// Resets the swipe match, then leaves the result screen. Tournament mode returns to level
    /// selection, and Training and DailyChallenge both go back to the campaign board through
    /// Campaign(). In Campaign or None mode only ResetMatch runs and the result panel stays open.
    /// </summary>
    public void continueButton()
    {
        swipedetect.GetComponent<SwipeDetector>().ResetMatch();
        if(gamemode==GameMode.Tournment)
        {
             youwintext.SetActive(false);
            youlostext.SetActive(false);
            LevelCompleteUI.SetActive(false);
        Tournment();          
        }
        
        else if(gamemode==GameMode.Training)
         {
            youwintext.SetActive(false);
            youlostext.SetActive(false);
            LevelCompleteUI.SetActive(false);
             Campaign();
         }
         else if(gamemode==GameMode.DailyChallenge)
        {
            youwintext.SetActive(false);
            youlostext.SetActive(false);
            LevelCompleteUI.SetActive(false);
              Campaign();
        }
        

        
    }
    /// <summary>
    /// Returns to the main menu in all four named modes. In Training it hides the training result
    /// panel instead of LevelCompleteUI, and in None it does nothing.
    /// </summary>
    public void HomeButton()
    {
        if(gamemode==GameMode.Tournment)
        {
            LevelCompleteUI.SetActive(false);
        MainMenu();
        }
        else if(gamemode==GameMode.Campaign)
        {
            LevelCompleteUI.SetActive(false);
        MainMenu();
        }
        else if(gamemode==GameMode.DailyChallenge)
        {
            LevelCompleteUI.SetActive(false);
        MainMenu();
        }
        else if(gamemode==GameMode.Training)
        {

            TrainingcompleteUI.SetActive(false);
        MainMenu();
        }
         
    }
    /// <summary>
    /// Each banner method shows its overlay, plays its cue at full volume on gameplayaudiosource
    /// and hides it 2 seconds later through resetFightUI.
    /// </summary>
    public void round1display()
    {
         round1.SetActive(true);
          gameplayaudiosource.volume = 1f;
        gameplayaudiosource.clip = round1fight;
        gameplayaudiosource.Play();
        Invoke("resetFightUI",2);
    }
     public void round2display()
    {
         round2.SetActive(true);
          gameplayaudiosource.volume = 1f;
        gameplayaudiosource.clip = round2fight;
        gameplayaudiosource.Play();
        Invoke("resetFightUI",2);
    }
     public void round3display()
    {
         gameplayaudiosource.volume = 1f;
        gameplayaudiosource.clip = round3fight;
        gameplayaudiosource.Play();
         round3.SetActive(true);
         Invoke("resetFightUI",2);
    }
    public void kofight()
    {
        gameplayaudiosource.volume = 1f;
        gameplayaudiosource.clip = kosound;
        gameplayaudiosource.Play();
         ko.SetActive(true);
          Invoke("resetFightUI",2);
    }
     public void doublekofight()
    {
         gameplayaudiosource.volume = 1f;
        gameplayaudiosource.clip = doublekosound;
        gameplayaudiosource.Play();
        Doubleko.SetActive(true);
         Invoke("resetFightUI",2);
    }
    /// <summary>
    /// Hides all five overlays at once, whichever one is showing. A banner shown 1 second after
    /// another is therefore cleared by the earlier timer after only 1 second.
    /// </summary>
    public void resetFightUI()
    {
       ko.SetActive(false);
       Doubleko.SetActive(false); 
       round1.SetActive(false);
       round2.SetActive(false); 
        round3.SetActive(false); 
    }
    /// <summary>
    /// Swaps the training scene for its completion panel; Trainingrestart reverses exactly these
    /// three objects.
    /// </summary>
    public void TrainingComplete()
    {
        Training.SetActive(false);
        TrainingUI.SetActive(false);
        TrainingcompleteUI.SetActive(true);
    }
    public void Trainingrestart()
    {
        Training.SetActive(true);
        TrainingUI.SetActive(true);
        TrainingcompleteUI.SetActive(false);
    }
}
