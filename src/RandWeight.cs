/*
 * Picks a random listening question and plays it from Resources. A question combines a task, an AB
 * mode, a song and an EQ band, each drawn by a weighted roll against thresholds from the Global
 * instance G. The SetWise methods turn those indices into path segments, SetPath joins them into a
 * clip path and a hint path, and GetAudioClip loads and plays both. HandleNext draws a new
 * question, Restore replays the last one, and Update times the popup and fades the hint in. The
 * task must be applied before song and EQ, because it sets the task and song group in G that they
 * read.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RandWeight : MonoBehaviour {
    /// <summary>
    /// Supplies the weights, the current task and song group, the band table and the solo checks
    /// used throughout this class.
    /// </summary>
    private Global G = Global.GetInstance();

    public ButtonHandler BH;

    private bool isPlaying = true;

    public bool needsToGuess = true;
    public bool playJeers = true;
    public bool playCheers = true;

    public AudioSource audioSource;
    public AudioSource beepSource;
    public AudioSource cheerSource;
    public AudioSource jeerSource;
    public AudioSource hintSource;

    public Image background;

    /// <summary>
    /// Path segments joined by SetPath; each SetWise method overwrites exactly one of them.
    /// </summary>
    private string abPath = "AB";
    private string eqPath = "none";
    private string songPath = "Pank";
    private string taskPath = "Core1";

    public int attempts = 0;
    public int correct = 0;
    public bool stealth;
    public bool hints;
    public bool autoAdvance;


    /// <summary>
    /// Indices of the current question, kept so Restore can rebuild it and the getters can report
    /// it.
    /// </summary>
    private int lastEQRand;
    private int lastABRand;
    private int lastSongRand;
    private int lastTaskRand;

    private string lastPath;
    private string hintPath;

    AudioClip audioClip;
    AudioClip hintClip;

    /// <summary>
    /// Both timers count down in Update: popupTime is how many seconds a popup stays up, hintTime
    /// how many seconds the hint takes to fade in.
    /// </summary>
    private float popupTime = 3.0f;
    private float hintTime = 10.0f;
    private float timer;
    private float hintTimer;
    public Canvas popupPanel;
    public TextMeshProUGUI text;


    /// <summary>
    /// Unloads the previous clip before loading the one at lastPath, then plays it from the start.
    /// With hints on, the hint clip plays alongside and StartFade drops it to silence so Update can
    /// raise it gradually.
    /// </summary>
    private void GetAudioClip() {
        Resources.UnloadAsset(audioClip);
        audioClip = Resources.Load(lastPath) as AudioClip;
        audioSource.clip = audioClip;
        audioSource.Play();
        isPlaying = true;
        if (hints) {
            Resources.UnloadAsset(hintClip);
            hintClip = Resources.Load(hintPath) as AudioClip;
            hintSource.clip = hintClip;
            hintSource.Play();
            StartFade();
        }
    }

    private void SetPath() {
        // With the field defaults this gives Audio/Core1/AB/Pank/ogg/none.
        lastPath = "Audio/" + taskPath + "/" + abPath + "/" + songPath + "/ogg/" + eqPath;
        // The hint is the same clip with the task's first band, the unprocessed reference.
        hintPath = "Audio/" + taskPath + "/" + abPath + "/" + songPath + "/ogg/" + G.bands[G.GetTask()][0].GetName();
        Debug.Log("SetPath || " + lastPath);
    }

    // Start is called before the first frame update
    void Start() {
        // Task comes first because SetWiseTask sets the task and song group in G, which
        // SetWiseSong, SetWiseEQ and SetPath read. playNow is false in every call, so only the
        // final GetAudioClip plays.
        lastTaskRand = GetTask();
        SetWiseTask(lastTaskRand, false);

        lastABRand = GetAB();
        SetWiseAB(lastABRand, false);

        lastSongRand = GetSong();
        SetWiseSong(G.GetSongGroup(), lastSongRand, false);

        lastEQRand = GetEQ();
        SetWiseEQ(lastEQRand, false);

        SetPath();
        GetAudioClip();

    }

    public int GetLastABRand() { return lastABRand; }
    public int GetLastSongRand() { return lastSongRand; }
    public int GetLastEQRand() { return lastEQRand; }
    public int GetLastTaskRand() { return lastTaskRand; }

    /// <summary>
    /// Stopping silences both sources; resuming goes through Restore, which reloads the last
    /// question and starts it from the beginning rather than where it stopped.
    /// </summary>
    public void HandlePlayStop(Button button) {
        TextMeshProUGUI title = button.GetComponentInChildren<TextMeshProUGUI>();
        if (isPlaying) {
            isPlaying = false;
            audioSource.Stop();
            hintSource.Stop();
            title.text = "Play";
        } else {
            title.text = "Pause";
            Restore();
        }
    }

    /// <summary>
    /// Rebuilds all four segments from the stored indices. AB runs before task here, which still
    /// keeps task ahead of song and EQ, the two that read G.
    /// </summary>
    public void Restore() {
        SetWiseAB(lastABRand, false);
        SetWiseTask(lastTaskRand, false);
        SetWiseSong(G.GetSongGroup(), lastSongRand, false);
        SetWiseEQ(lastEQRand, false);

        SetPath();
        GetAudioClip();
    }

    public void HandleNext(bool newQuestion) {
        // Each choice is rolled, passed through the solo check in G for that choice, applied and
        // stored in turn, so task and song group are updated before the song and band are picked.
        int tempTask = GetTask();
        tempTask = G.CheckForTaskSolo(tempTask);
        SetWiseTask(tempTask, false);
        lastTaskRand = tempTask;

        int tempAB = GetAB();
        tempAB = G.CheckForABSolo(tempAB);
        SetWiseAB(tempAB, false);
        lastABRand = tempAB;

        int tempSong = GetSong();
        tempSong = G.CheckForSongSolo(tempSong);
        SetWiseSong(G.GetSongGroup(), tempSong, false);
        lastSongRand = tempSong;

        bool determiningRand = true;
        int tryEQ = 0;
        int loopCount = 0;
        // Redraws the band until its button in BH is interactable and, when the song index is 7,
        // the band lies outside that task's excluded set: task 2 rejects bands above 4, task 1
        // rejects 2 and 6 to 8, task 0 rejects 1 and 4.
        while (determiningRand) {

            tryEQ = GetEQ();
            if (BH.buttons[tryEQ].interactable) {
                determiningRand = false;
            }
            //low gain just has a subset for pank
            if(tempSong == 7) {
                if(tempTask == 2 && tryEQ > 4) {
                    determiningRand = true;
                }

                if(tempTask == 1) {
                    if(tryEQ == 2) {
                        determiningRand = true;
                    }
                    if(tryEQ > 5 && tryEQ < 9) {
                        determiningRand = true;
                    }
                }
                if(tempTask == 0) {
                    if(tryEQ == 1) {
                        determiningRand = true;
                    }
                    if(tryEQ == 4) {
                        determiningRand = true;
                    }
                }

            }
            ++loopCount;
            // After the 101st draw the loop stops and keeps that draw whether or not it passed;
            // Beep(-1) matches no case, so it only sounds the beep.
            if(loopCount > 100) {
                Beep(-1); //oops, infinite loop
                break;
            }
        }

        // The solo check runs after the loop, so whatever it returns is not tested again against
        // the button or song 7 rules.
        tryEQ = G.CheckForEQSolo(tryEQ);
        SetWiseEQ(tryEQ, false);
        lastEQRand = tryEQ;

        Debug.Log("HandleNext || AB: " + tempAB + ", Task: " + tempTask + ", Song: " + tempSong + ", EQ: " + tryEQ);
        // Only a real new question asks for a fresh guess; the fallback calls from the SetWise
        // methods pass false and leave needsToGuess as it is.
        if (newQuestion) {
            needsToGuess = true;
        }

        SetPath();
        GetAudioClip();

        if(G.GetDebug()) {
            ShowPopup("EQ: " + tryEQ + ", Song: " + tempSong + ", AB: " + tempAB + ", Task: " + tempTask);
        }
    }

    /// <summary>
    /// Rolls from 0 to chances minus 1 and returns the first index whose threshold exceeds the
    /// roll, so the weights from G are read as ascending running totals. With chances 100 and
    /// thresholds 25, 50, 75, a roll of 60 returns 2 and a roll of 80 returns 3.
    /// </summary>
    public int GetTask() {
        int chances = G.GetTaskChances();
        int roll = UnityEngine.Random.Range(0, chances);
        int index = 0;
        if (roll < G.GetTaskWeight(1)) {
            index = 0;
        } else if (roll < G.GetTaskWeight(2)) {
            index = 1;
        } else if (roll < G.GetTaskWeight(3)) {
            index = 2;
        } else {
            index = 3;
        }
        return index;
    }

    public int GetAB() {
        int chances = G.GetABChances();
        int roll = UnityEngine.Random.Range(0, chances);
        int index = 0;
        if (roll < G.GetABWeight(1)) {
            index = 0;
        } else {
            index = 1;
        }
        return index;
    }

    /// <summary>
    /// Same scheme over ten indices; the starting 4 is always replaced, since the final else takes
    /// every roll at or above the ninth threshold.
    /// </summary>
    public int GetSong() {
        int chances = G.GetSongChances();
        int roll = UnityEngine.Random.Range(0, chances);
        int index = 4;
        if (roll < G.GetSongWeight(1)) {
            index = 0;
        } else if (roll < G.GetSongWeight(2)) {
            index = 1;
        } else if (roll < G.GetSongWeight(3)) {
            index = 2;
        } else if (roll < G.GetSongWeight(4)) {
            index = 3;
        } else if (roll < G.GetSongWeight(5)) {
            index = 4;
        } else if (roll < G.GetSongWeight(6)) {
            index = 5;
        } else if (roll < G.GetSongWeight(7)) {
            index = 6;
        } else if (roll < G.GetSongWeight(8)) {
            index = 7;
        } else if (roll < G.GetSongWeight(9)) {
            index = 8;
        } else {
            index = 9;
        }
        return index;

    }
    /// <summary>
    /// Same ten-way scheme as GetSong, using the EQ chances and weights from G; the result indexes
    /// a band in G.bands for the current task.
    /// </summary>
    public int GetEQ() {
        int chances = G.GetEQChances();
        int roll = UnityEngine.Random.Range(0, chances);
        int index = 4;
        if (roll < G.GetEQWeight(1)) {
            index = 0;
        } else if (roll < G.GetEQWeight(2)) {
            index = 1;
        } else if (roll < G.GetEQWeight(3)) {
            index = 2;
        } else if (roll < G.GetEQWeight(4)) {
            index = 3;
        } else if (roll < G.GetEQWeight(5)) {
            index = 4;
        } else if (roll < G.GetEQWeight(6)) {
            index = 5;
        } else if (roll < G.GetEQWeight(7)) {
            index = 6;
        } else if (roll < G.GetEQWeight(8)) {
            index = 7;
        } else if (roll < G.GetEQWeight(9)) {
            index = 8;
        } else {
            index = 9;
        }
        return index;
    }
    
    public void UpdateTaskMenusAndButtonTitles(int index) {
        G.SetTask(index);
        BH.UpdateButtonTitles(index);
    }

    public void SoloWiseTask(int index) {
    }

    /// <summary>
    /// Stops playback and maps the index to a task folder; indices 0 and 1 select song group 0, 2
    /// and 3 select group 1. An unknown index returns early, leaving the path as it was but the
    /// audio already stopped. With playNow, a missing clip at the new path makes HandleNext(false)
    /// draw a whole new question before playing.
    /// </summary>
    public void SetWiseTask(int index, bool playNow) {
        audioSource.Stop();
        isPlaying = false;
        string s = "error";
        switch (index) {
            case 0:
                s = "Core1";
                G.SetSongGroup(0);
                break;
            case 1:
                s = "Core2";
                G.SetSongGroup(0);
                break;
            case 2:
                s = "Delay";
                G.SetSongGroup(1);
                break;
            case 3:
                s = "Gain";
                G.SetSongGroup(1);
                break;
            default:
                return;
        }

        taskPath = s;
        UpdateTaskMenusAndButtonTitles(index);
        SetPath();
        if (playNow) {
            if (Resources.Load(lastPath) as AudioClip == null) {
                HandleNext(false);
            }
            GetAudioClip();
        }
    }

    public void SetWiseAB(int index, bool playNow) {
        audioSource.Stop();
        isPlaying = false;
        string s = "error";
        switch (index) {
            case 0:
                s = "Non-AB";
                break;
            case 1:
                s = "AB";
                break;
            default:
                return;
        }

        abPath = s;
        SetPath();
        if (playNow) {
            if (Resources.Load(lastPath) as AudioClip == null) {
                HandleNext(false);
            }
            GetAudioClip();
        }

    }

    /// <summary>
    /// Group 0 and every other group map indices to different song folders; index 7 gives Pank in
    /// both, which is the case whose bands HandleNext limits.
    /// </summary>
    public void SetWiseSong(int group, int index, bool playNow) {
        audioSource.Stop();
        isPlaying = false;
        string s = "error";
        if (group == 0) {
            switch (index) {
                case 0:
                    s = "ACDC";
                    break;
                case 1:
                    s = "DWS";
                    break;
                case 2:
                    s = "Fagen";
                    break;
                case 3:
                    s = "Krauss";
                    break;
                case 4:
                    s = "Loeb";
                    break;
                case 5:
                    s = "Mack";
                    break;
                case 6:
                    s = "Melon";
                    break;
                case 7:
                    s = "Pank";
                    break;
                case 8:
                    s = "Rage";
                    break;
                case 9:
                    s = "Tool";
                    break;
                default:
                    return;
            }


        } else {
            switch (index) {
                case 0:
                    s = "aGtr1";
                    break;
                case 1:
                    s = "aGtr2";
                    break;
                case 2:
                    s = "Drums";
                    break;
                case 3:
                    s = "eGtr";
                    break;
                case 4:
                    s = "Kick";
                    break;
                case 5:
                    s = "Organ";
                    break;
                case 7:
                    s = "Pank";
                    break;
                case 6:
                    s = "Rhodes";
                    break;
                case 8:
                    s = "Snare";
                    break;
                case 9:
                    s = "Vox1";
                    break;
                default:
                    return;
            }
        }

        songPath = s;
        SetPath();
        if (playNow) {
            if (Resources.Load(lastPath) as AudioClip == null) {
                HandleNext(false);
            }
            GetAudioClip();
        }
    }
    /// <summary>
    /// The band name is looked up for the current task in G, so SetWiseTask must already have run
    /// for the index to refer to the right task's bands.
    /// </summary>
    public void SetWiseEQ(int index, bool playNow) {
        audioSource.Stop();
        isPlaying = false;
        string s = "error";

        int task = G.GetTask();
        s = G.bands[task][index].GetName();

        eqPath = s;
        SetPath();
        if (playNow) {
            if (Resources.Load(lastPath) as AudioClip == null) {
                HandleNext(false);
            }
            GetAudioClip();
        }
    }

    /// <summary>
    /// Indices 1 to 5 show a message, and 5 also marks the result damaged in G; every index,
    /// including ones with no case, plays the beep.
    /// </summary>
    public void Beep(int index) {
        switch (index) {
            case 1:
                ShowPopup("Need to guess first...");
                break;
            case 2:
                ShowPopup("Already guessed. Maybe click 'Next' ... ?");
                break;
            case 3:
                ShowPopup("We have a winner !!!!");
                break;
            case 4:
                ShowPopup("Quiz out of range. Try a smaller number.");
                break;
            case 5:
                G.SetDamaged(true);
                ShowPopup("This action nullified your quiz result.");
                break;
        }
        beepSource.Play();
    }

    public void Cheer() {
        if (!playCheers) {
            return;
        }
        cheerSource.Play();
    }

    public void Jeer() {
        if (!playJeers) {
            return;
        }
        jeerSource.Play();
    }

    private void ShowPopup(string s) {
        popupPanel.enabled = true;
        timer = popupTime;
        text.text = s;
    }

    private void HidePopup() {
        popupPanel.enabled = false;
    }

    private void StartFade() {
        hintSource.volume = 0.0f;
        hintTimer = hintTime;
    }

    /// <summary>
    /// The popup hides once timer goes below zero and stays hidden until ShowPopup resets the
    /// timer.
    /// </summary>
    private void Update() {
        timer -= Time.deltaTime;
        if(timer < 0) {
            HidePopup();
        }
        
        // While hintTimer is positive the hint volume rises linearly from 0 toward 0.2; with
        // hintTime 10 and 7.5 seconds left it is 0.2 × (1 − 0.75) = 0.05. After that the volume
        // stays at its last value.
        hintTimer -= Time.deltaTime;
        if(hintTimer > 0) {
            float volume = hintTimer / hintTime;
            volume = 0.2f * (1.0f -volume);
            hintSource.volume = volume;
        }
    }

    /// <summary>
    /// Stealth always shows the logo; otherwise the last task's image, keeping the logo for any
    /// index outside 0 to 3.
    /// </summary>
    public void SetBackgroundImage() {
        Sprite dest = Resources.Load<Sprite>("Images/Logo");
        if (!stealth) {
            switch (GetLastTaskRand()) {
                case 0:
                    dest = Resources.Load<Sprite>("Images/Core1");
                    break;
                case 1:
                    dest = Resources.Load<Sprite>("Images/Core2");
                    break;
                case 2:
                    dest = Resources.Load<Sprite>("Images/Delay");
                    break;
                case 3:
                    dest = Resources.Load<Sprite>("Images/Gain");
                    break;
            }
        }
        background.sprite = dest;
    }
}
