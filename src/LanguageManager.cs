/*
 * Applies German or English UI strings to a fixed list of texts. It also offers a static picker,
 * based on the saved profile's language, for code that builds its own strings.
 */
using UnityEngine;
using TMPro;

public class LanguageManager : MonoBehaviour
{
    public TextMeshProUGUI[] texts;
    public string[] deutsch;
    public string[] english;

    //Sets the language as according to the parameter language
    public void setLanguage(AccountManager.Languages language)
    {
        if(language == AccountManager.Languages.deutsch)
        {
            // The deutsch and english arrays run parallel to texts by index and must be at least
            // as long. The two characters /n in an entry become a real line break.
            for (int i = 0; i < texts.Length; i++)
                texts[i].text = deutsch[i].Replace("/n", "\n");
        }
        else if (language == AccountManager.Languages.english)
        {
            for (int i = 0; i < texts.Length; i++)
                texts[i].text = english[i].Replace("/n", "\n");
        }

    }
    public static string SetText(string deutsch, string english)
    {
        // Reads config.json on each check. With no file, GetJson reports deutsch, so the German
        // string is returned.
        if (AccountManager.GetJson().language == AccountManager.Languages.english)
            return english;
        else if (AccountManager.GetJson().language == AccountManager.Languages.deutsch)
            return deutsch;
        return english;
    }
}
