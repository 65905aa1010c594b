/*
 * Passes text submitted in the input field to the Loader singleton: text with no period loads a
 * quiz by that name, and text with a period saves the quiz under that text.
 */
using UnityEngine;
using TMPro;

public class TextHandler : MonoBehaviour
{
    public TMP_InputField inputField;
    private Loader L = Loader.instance;

    void Start()
    {
        Debug.Log("TextHandler::Start");
        inputField.onSubmit.AddListener(delegate { HandleSubmit(); });
    }

    void HandleSubmit()
    {        
        Debug.Log("TextHandler::Submit " + inputField.text);
        // Loader.instance is fetched again if it was null when this component was created.
        if (L == null) { L = Loader.instance; }
        if (!inputField.text.Contains("."))
        {
            L.LoadQuiz(inputField.text);
        }
        else
        {
            // Only leading periods are removed: ".abc" saves as "abc", while "a.b" saves as "a.b".
            L.SaveQuiz(inputField.text.TrimStart('.'));
        }       
    }

    // Update is called once per frame
    void Update()
    {

    }
}
