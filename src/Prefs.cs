using TMPro;
using UnityEngine;

/// <summary>
/// Singleton that keeps the student and grader e-mails across scenes and persists them in
/// PlayerPrefs.
/// </summary>
public class Prefs : MonoBehaviour {
    public static Prefs instance { get; private set; }

    private string emailME = "";
    private string emailGrader = "";
    private bool dirty = false;

    public TMP_InputField inputFieldMe;
    public TMP_InputField inputFieldGrader;

    public string GetUserID() { return emailME; } 
    public string GetGraderID() { return emailGrader; }

    private void Awake() {
        // A duplicate from a later load of the scene hands its fields to the kept instance, which
        // fills and wires them; it destroys only this component, not its GameObject.
        if(instance != null && instance != this) {
            instance.inputFieldMe = inputFieldMe;
            instance.inputFieldGrader = inputFieldGrader;
            instance.Start();
            Destroy(this);
        } else {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start() {
        DontDestroyOnLoad(this.gameObject);

        Debug.Log("Prefs::Start");
        
        // GetString returns an empty string when no key exists yet.
        emailME = PlayerPrefs.GetString("Email");
        emailGrader = PlayerPrefs.GetString("Grader");

        Debug.Log("Prefs::Read - Email: " + emailME);

        inputFieldMe.text = emailME;
        inputFieldGrader.text = emailGrader;

        // Either field's submit stores both fields, so editing one and submitting the other still
        // saves both.
        inputFieldMe.onSubmit.AddListener(delegate { HandleSubmit(); });
        inputFieldGrader.onSubmit.AddListener(delegate { HandleSubmit(); });
    }

    void HandleSubmit() {
        Debug.Log("Prefs::Submit " + inputFieldMe.text);
        emailME = inputFieldMe.text;
        emailGrader = inputFieldGrader.text;
        dirty = true;
    }

    /// <summary>
    /// The write is deferred to Update through the dirty flag, so a submit costs at most one
    /// PlayerPrefs save per frame.
    /// </summary>
    private void Update() {
        if (dirty) {
            PlayerPrefs.SetString("Email", emailME);
            PlayerPrefs.SetString("Grader", emailGrader);
            PlayerPrefs.Save();
            dirty = false;
        }
    }
}
