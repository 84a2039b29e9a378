/*
 * Exit confirmation panel shown and hidden by scale: Escape toggles it, ExitLan quits the app and
 * ExitmeLan hides it. Its text comes from the system language.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitPanel : MonoBehaviour
{
    public Text _exitText;
    int index;

    void Awake()
    {
        index = Languages.languages.FindIndex(x => x == Application.systemLanguage.ToString());
        // Languages that are not listed fall back to index 1, the English entry.
        if (index == -1)
            index = 1;
        _exitText.text = Languages.exitText[index];
        // Zero scale hides the panel but leaves it active, so Update still sees Escape.
        transform.localScale = Vector3.zero;
    }

    void Update()
    {
       if (Input.GetKeyUp(KeyCode.Escape))
            if (transform.localScale.x > 0)
                transform.localScale = Vector3.zero;
            else
                transform.localScale = Vector3.one;
    }

    public void ExitLan()
    {
        Application.Quit();
    }

    public void ExitmeLan()
    {
        transform.localScale = Vector3.zero;
    }

}
