/*
 * Keeps the user's profile in a JSON file inside the application's data folder and drives the
 * welcome and main-menu screens around it. SaveSettingsJson applies window mode and the startup
 * shortcut to the running app, overwrites the file, and then asks MainManager to reload. The
 * static GetJson reads the file back and supplies defaults when it is absent. CreateAccount writes
 * a fresh basic profile and a desktop shortcut before switching to the main menu. DeleteAccount
 * removes the file and returns to the welcome screen.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class AccountManager : MonoBehaviour
{
    public MainManager mainManager;
    public SettingsManager settingsManager;
    public LanguageManager languageManager;
    public Animator welcomeScreenTitleAnimator;
    public GameObject mainMenuScreen;
    public GameObject welcomeScreen;
    public GameObject settingsScreen;

    public Button bt_PermissionsBasic;
    public Button bt_PermissionsSchool;
    public Button bt_PermissionsClass;
    public Button bt_lightmode;
    public Button bt_darkmode;

    public TMP_InputField IF_PermissionsSchoolPassword;
    public TMP_InputField IF_PermissionsClassPassword;
    public TMP_InputField IF_class;
    public TextMeshProUGUI txt_error;


    [HideInInspector]public string currentUsername;
    [HideInInspector]public AppearanceMode currentAppearanceMode;
    [HideInInspector]public PermissionState currentPermissionState;
    [HideInInspector]public Languages currentLanguage;
    [HideInInspector]public bool currentFullscreen = false;
    [HideInInspector]public bool currentAutostart = false;

    public GameObject scroll_view_content;
    public TextMeshProUGUI txt_subtitle_class;
    public TMP_InputField IF_Username;

    /// <summary>
    /// The config file sits directly inside Application.dataPath, so every save and read in this
    /// class uses the same location.
    /// </summary>
    public static string path()
    {
        return Application.dataPath + "/config.json";
    }
    public static string dbPath()
    {
        return Application.dataPath + "/Datenbank.accdb";
    }
    public static string permissionSchoolPassword = "<school-password>";
    public static string permissionClassPassword = "<class-password>";
    public static Color[] PermissionColors = new Color[] { Color.yellow, Color.green, Color.red };
    /// <summary>
    /// JsonUtility stores these enum values as their integer positions, so reordering or inserting
    /// members changes what existing config files mean.
    /// </summary>
    public enum PermissionState
    {
        basic,
        school,
        klasse
    }
    public enum AppearanceMode
    {
        lightmode,
        darkmode
    }
    public enum Languages
    {
        deutsch,
        english
    }
    /// <summary>
    /// Every argument has a default, so a call with none resets the profile to user, basic, light
    /// mode, English, windowed and no autostart. The settings are applied to the running app before
    /// they are written.
    /// </summary>
    public void SaveSettingsJson(string username = "user", PermissionState permissionState = PermissionState.basic, AppearanceMode appearanceMode = AppearanceMode.lightmode, string klasse = "", Languages language = Languages.english, bool fullScreen = false, bool autoStart = false)
    {
        if (fullScreen)
        {
            Screen.SetResolution(1920, 1080, true);
            settingsManager.DateTimeSubScreen.SetActive(true);
        }
        else
        {
            Screen.SetResolution(960, 540, false);
            settingsManager.DateTimeSubScreen.SetActive(true);
        }
        if(autoStart)
        {
            // The startup shortcut is created only when no link with the product name exists, so
            // repeated saves with autoStart true leave an existing link untouched.
            if (!System.IO.File.Exists(string.Format("{0}\\{1}.lnk", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup), Application.productName)))
            {
                IWshRuntimeLibrary.WshShell wshShell = new IWshRuntimeLibrary.WshShell();
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)wshShell.CreateShortcut(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup) + "\\" + Application.productName + ".lnk");
                // The target is derived from the data folder path. For example,
                // C:/App/SchoolApp_Data becomes C:/App/SchoolApp.exe when the product name is
                // SchoolApp; a path without SchoolApp_Data is left as it is.
                shortcut.TargetPath = Application.dataPath.Replace("SchoolApp_Data", Application.productName + ".exe");
                shortcut.Description = "Launch My Application";
                shortcut.Save();
            }
        }
        else if(!autoStart)
        {
            if (System.IO.File.Exists(string.Format("{0}\\{1}.lnk", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup), Application.productName)))
            {
                System.IO.File.Delete(string.Format("{0}\\{1}.lnk", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup), Application.productName));
            }
        }
        // StreamWriter truncates any existing file, so the whole profile is rewritten on each
        // save, and the JSON is pretty-printed.
        StreamWriter streamWriter = new StreamWriter(path());
        streamWriter.WriteLine(JsonUtility.ToJson(new AccountData() { username = username, permissionState = permissionState, appearance = appearanceMode, klasse = klasse, language = language, fullScreen = fullScreen, autoStart = autoStart }, true));
        streamWriter.Close();
        // This is called after the writer is closed, so the new file content is complete before
        // the settings are reloaded.
        mainManager.LoadSettings();
    }
    public static AccountData GetJson()
    {
        // With no file, the profile returned has language deutsch and every other field at its
        // default: null username and klasse, basic permission, light mode, and fullscreen and
        // autostart off. Callers therefore get a value rather than null.
        if (!System.IO.File.Exists(path()))
        {
            return new AccountData() { language = Languages.deutsch };
        }
        StreamReader streamReader = new StreamReader(path());
        // Fields absent from the JSON keep their default values.
        AccountData accountData = JsonUtility.FromJson<AccountData>(streamReader.ReadToEnd());
        streamReader.Close();
        return accountData;
    }
    /// <summary>
    /// This is the serialized shape of config.json, and the field names are the JSON keys, so
    /// renaming a field loses that value from existing files.
    /// </summary>
    public class AccountData
    {
        public string username;
        public PermissionState permissionState;
        public AppearanceMode appearance;
        public string klasse;
        public Languages language;
        public bool fullScreen;
        public bool autoStart;
    }
    public void CreateAccount()
    {
        // Stores the typed username with a fresh basic, light, English, windowed profile. Because
        // autoStart is false here, the save also deletes any existing startup shortcut.
        SaveSettingsJson(IF_Username.text, PermissionState.basic, AppearanceMode.lightmode, "", Languages.english, false, false);

        IWshRuntimeLibrary.WshShell wshShell = new IWshRuntimeLibrary.WshShell();
        IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)wshShell.CreateShortcut(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "\\" + Application.productName + ".lnk");
        // The desktop link is saved only if none exists yet; the shortcut object is created either
        // way but is discarded when a link is already present.
        if (!System.IO.File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "\\" + Application.productName + ".lnk"))
        {
            shortcut.TargetPath = Application.dataPath.Replace("SchoolApp_Data", Application.productName + ".exe");
            shortcut.Description = "Link to the SchoolApp";
            shortcut.Save();
        }
        welcomeScreen.SetActive(false);
        mainMenuScreen.SetActive(true);
    }
    public void DeleteAccount()
    {
        // File.Delete does not throw when the file is already missing. Afterwards GetJson falls
        // back to its defaults.
        System.IO.File.Delete(path());
        settingsScreen.SetActive(false);
        SetUpWelcomeScreen();
    }
    public void SetUpWelcomeScreen()
    {
        welcomeScreen.SetActive(true);
        IF_Username.text = string.Empty;
        // Clears the name field so the previous user's name is not shown, then replays the title
        // animation through the Play trigger.
        welcomeScreenTitleAnimator.SetTrigger("Play");
    }
}
