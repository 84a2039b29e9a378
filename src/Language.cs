/*
 * Localises the game-over screen: Awake maps the system language to an index into Languages, then
 * fills four texts and shows one of two logos from it. Languages holds parallel lists with Turkish
 * at index 0 and English at index 1, so each list needs an entry for every index in languages.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Language : MonoBehaviour
{
    int index;
    public Text _cakildin;
    public Text _eniyi;
    public Text _share1;
    public Text _share2;
    public GameObject[] _logoLang;

    void Awake()
    {
        index = Languages.languages.FindIndex(x => x == Application.systemLanguage.ToString());
        // Any language other than the two listed falls back to English at index 1.
        if (index == -1)
            index = 1;
        _cakildin.text = Languages.cakildin[index];
        _eniyi.text = Languages.best[index];
        _share1.text = Languages.ShareText1[index];
        _share2.text = Languages.ShareText2[index];
        // Both logos are hidden first so only the one at index stays active; _logoLang needs at
        // least two entries.
        _logoLang[0].SetActive(false);
        _logoLang[1].SetActive(false);
        _logoLang[index].SetActive(true);
    }
}

/// <summary>
/// Read by Language, GameMenu and ExitPanel, each of which looks up the language index itself.
/// </summary>
public static class Languages
{
    /// <summary>
    /// Compared with Application.systemLanguage.ToString(), so entries must match SystemLanguage
    /// enum names exactly.
    /// </summary>
    public static List<string> languages = new List<string>
    {
        "Turkish",
        "English"
    };

    public static List<string> cakildin = new List<string>
    {
        "ÇAKILDIN!",
        "CRASHED!"
    };

    public static List<string> best = new List<string>
    {
        "EN İYİ : ",
        "BEST : "
    };

    public static List<string> ShareText1 = new List<string>
    {
        "Filmdeki kadar olmasa da...",
        "Maybe not as much as the film..."
    };

    public static List<string> ShareText2 = new List<string>
    {
         "NE KOŞTUM BE!",
         "BUT MAN HOW HAVE I RUN!"
    };

    public static List<string> watchText = new List<string>
    {
        "Video izle kaldığın yerden devam et!",
        "Watch the video to continue from"
    };

    /// <summary>
    /// Appended straight after a number, hence the leading space.
    /// </summary>
    public static List<string> meter = new List<string>
    {
        " Metre",
        " Meters"
    };

    /// <summary>
    /// The newline splits each prompt over two lines.
    /// </summary>
    public static List<string> exitText = new List<string>
    {
        "ÇIKMAK\nİSTİYOR MUSUN?",
        "DO YOU\nWANT TO EXIT?"
    };
}
