/*
 * Loads a text file for the current language and scene from Resources and copies its lines, by
 * fixed index, into UI Text fields and string arrays. Translate picks the language and builds a
 * name such as Spanish_MainMenu. GetTranslationFile then loads Translations/Spanish_MainMenu,
 * splits it into lines and calls TranslateProcess, which fills the MainMenu or InGame fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TranslationHandler : MonoBehaviour
{
    [Header("Main Variables")]
    public static TranslationHandler instance;

    /// <summary>
    /// Holds one entry per line of the loaded file. A line's position is its key, so reordering
    /// lines in a translation file changes which text each element shows.
    /// </summary>
    public string[] currTranslationWords;

    public Text[] mainMenuTexts;
    public Text[] nestMenuTexts;
    public Text[] optionsMenuTexts;
    public Text[] mapMenuTexts;

    [Header("In Game")]
    public Text[] inGameTexts;

    public Text[] tutorialTexts;

    /// <summary>
    /// Filled from entries 14 to 17 of the MainMenu file. attributeStrings takes entries 3 to 5 and
    /// levelNameStrings takes 6 to 8.
    /// </summary>
    public string[] birdNames = new string[4];
    [Header("Main Menu")]
    public string[] attributeStrings = new string[3];
    public string[] levelNameStrings = new string[3];

    void Awake()
    {
        // The static instance points at the last TranslationHandler to run Awake.
        instance = this;
    }

    public void Translate(string scene)
    {
        //--------
        // Gets the current language of the game! //
        if(!PlayerPrefs.HasKey("Language"))
        {
            // If the language hasn't been set yet... //
            if (Application.systemLanguage.ToString() == "English" || Application.systemLanguage.ToString() == "Spanish")
            {
                // Set it to that language //
                GetTranslationFile(Application.systemLanguage + "_" + scene, scene);
                // The language is saved only when no preference exists yet. Later calls reuse the
                // stored name, so a later change of system language has no effect here.
                PlayerPrefs.SetString("Language", Application.systemLanguage.ToString());
            }
            else
            {
                // If not, default is english //
                GetTranslationFile("English_" + scene, scene);
                PlayerPrefs.SetString("Language", "English");
            }
            Debug.Log("YES");
        }
        else
        {
            Debug.Log(scene);
            GetTranslationFile(PlayerPrefs.GetString("Language") + "_" + scene, scene);
        }
    }

    // ------------------------------------------------
    // TRANSLATES THE GAME

    void TranslateProcess(string scene)
    {
        // -------------
        // MAIN MENU

        if (scene == "MainMenu")
        {
            birdNames[0] = currTranslationWords[14];
            birdNames[1] = currTranslationWords[15];
            birdNames[2] = currTranslationWords[16];
            birdNames[3] = currTranslationWords[17];

            attributeStrings[0] = currTranslationWords[3];
            attributeStrings[1] = currTranslationWords[4];
            attributeStrings[2] = currTranslationWords[5];

            levelNameStrings[0] = currTranslationWords[6];
            levelNameStrings[1] = currTranslationWords[7];
            levelNameStrings[2] = currTranslationWords[8];

            Debug.Log(levelNameStrings[0]);
            Debug.Log(levelNameStrings[1]);
            Debug.Log(levelNameStrings[2]);

            mainMenuTexts[0].text = currTranslationWords[0];
            mainMenuTexts[1].text = currTranslationWords[1];
            mainMenuTexts[2].text = currTranslationWords[2];

            nestMenuTexts[0].text = currTranslationWords[3];
            nestMenuTexts[1].text = currTranslationWords[4];
            nestMenuTexts[2].text = currTranslationWords[5];
            nestMenuTexts[3].text = currTranslationWords[13];

            optionsMenuTexts[0].text = currTranslationWords[9];
            optionsMenuTexts[1].text = currTranslationWords[10];

            // The map labels take the level names in reverse order, entry 8 first and entry 6
            // third. The fourth label reuses entry 2.
            mapMenuTexts[0].text = currTranslationWords[8];
            mapMenuTexts[1].text = currTranslationWords[7];
            mapMenuTexts[2].text = currTranslationWords[6];
            mapMenuTexts[3].text = currTranslationWords[2];

            DailyMissionHandler.instance.Initialize();
        }

        // --------------
        // IN GAME

        if (scene == "InGame")
        {
            inGameTexts[0].text = currTranslationWords[0];
            inGameTexts[1].text = currTranslationWords[1];
            inGameTexts[2].text = currTranslationWords[0];

            // Each entry must fit on one file line, so breaks inside the tutorial text are written
            // as the token NEWLINE and turned into CRLF here.
            tutorialTexts[0].text = currTranslationWords[2].Replace("NEWLINE", "\r\n");
            tutorialTexts[1].text = currTranslationWords[3];
        }
    }

    void GetTranslationFile(string fileName, string scene)
    {
        Debug.Log(fileName);
        TextAsset text = Resources.Load("Translations/" + fileName) as TextAsset;
        // The file is split on '\n', so a file with N lines yields N entries. TranslateProcess
        // needs at least 18 entries for MainMenu (index 17) and 4 for InGame (index 3).
        currTranslationWords = text.text.Split('\n');

        for (int i = 0; i < currTranslationWords.Length; i++)
        {
            Debug.Log(i + " - " + currTranslationWords[i]);
        }

        TranslateProcess(scene);
    }
}
