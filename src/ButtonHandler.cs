using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The ten answer buttons, in band order, with the Next and Play/Pause buttons: scores an answer
/// once, moves on to the next question and stops or replays the clip.
/// </summary>
public class ButtonHandler : MonoBehaviour {
    private Global G = Global.GetInstance();

    public RandWeight R;

    public Button[] buttons;
    public Button nextButton;
    public Button playButton;

    // Start is called before the first frame update
    void Start() {
        Debug.Log("ButtonHandler::Start");
        // pick up the button event callbacks
        for (int i = 0; i < buttons.Length; i++) {
            int index = i;
            buttons[i].onClick.AddListener(() => HandleAnswer(index));
        }
        nextButton.onClick.AddListener(() => HandleNext());
        playButton.onClick.AddListener(() => R.HandlePlayStop(playButton));
    }

    /// <summary>
    /// Each answer button is titled with the name of the task's band at the same index.
    /// </summary>
    public void UpdateButtonTitles(int task) {
        for (int i = 0; i < buttons.Length; i++) {
            buttons[i].GetComponentInChildren<TextMeshProUGUI>().text = G.bands[task][i].GetName();
        }
    }

    public void MuteBand(int index, bool on) {
        buttons[index].interactable = on;
    }

    /// <summary>
    /// Clicks are ignored while a panel lies over the buttons; only the first answer to a question
    /// counts.
    /// </summary>
    void HandleAnswer(int index) {
        if (G.GetBlockClicks()) return;
        if (!R.needsToGuess) {
            R.Beep(2);
            return;
        }
        R.needsToGuess = false;
        R.attempts++;

        bool right = index == R.GetLastEQRand();
        if (right) {
            R.correct++;
            R.Cheer();
        } else {
            R.Jeer();
        }
        Debug.Log("Answer || " + index + (right ? " right" : " wrong"));

        G.UpdateWeights(R.GetLastEQRand(), R.GetLastSongRand(), R.GetLastABRand(), R.GetLastTaskRand(), right);
        if (G.CheckForPlayerWin()) R.Beep(3);
        if (G.GetQuizzing()) Loader.instance.CheckQuizEnd();
        if (R.autoAdvance) HandleNext();
    }

    void HandleNext() {
        if (G.GetBlockClicks()) return;
        if (R.needsToGuess) {
            R.Beep(1);
            return;
        }
        R.HandleNext(true);
        R.SetBackgroundImage();
    }
}
