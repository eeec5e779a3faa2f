using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class MainManager : MonoBehaviour
{
    public AccountManager accountManager;
    public LanguageManager languageManager;
    public AppearanceManager appearanceManager;

    public Image[] mainMenuButtonImages;
    public Sprite[] lightModeSprites;
    public Sprite[] darkModeSprites;

    //With a saved profile the main menu opens, else a new user is welcomed
    private void Start()
    {
        if (File.Exists(AccountManager.path()))
        {
            LoadSettings();
            accountManager.mainMenuScreen.SetActive(true);
        }
        else
        {
            accountManager.SetUpWelcomeScreen();
        }
    }
    /// <summary>
    /// Applies the saved profile; the appearance is only toggled when it differs from the current mode.
    /// </summary>
    public void LoadSettings()
    {
        AccountManager.AccountData accountData = AccountManager.GetJson();
        accountManager.currentUsername = accountData.username;
        accountManager.currentPermissionState = accountData.permissionState;
        accountManager.currentAppearanceMode = accountData.appearance;
        accountManager.currentLanguage = accountData.language;
        accountManager.currentFullscreen = accountData.fullScreen;
        accountManager.currentAutostart = accountData.autoStart;
        accountManager.txt_subtitle_class.text = accountData.klasse;
        languageManager.setLanguage(accountData.language);
        if (AppearanceManager.selectedAppearanceMode != accountData.appearance)
            appearanceManager.SetAppearance();
    }
    //Sprites match the images by index
    public void SetMainMenuButtons()
    {
        for (int i = 0; i < mainMenuButtonImages.Length; i++)
            mainMenuButtonImages[i].sprite = AppearanceManager.SetSprite(lightModeSprites[i], darkModeSprites[i]);
    }
}
