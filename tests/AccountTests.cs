/*
 * Tests the account, language and appearance managers through the scene that the base class
 * supplies. They cover first start with and without a saved profile, account creation, saving and
 * deleting the profile, and the light and dark switch. Tests that call scene.Start write or leave
 * out the profile at path() first, because Start branches on whether that file exists. Several
 * assertions read static state (selectedAppearanceMode, vertretungsplanIsLoaded) and files on disk
 * (the profile, desktopShortcut and startupShortcut) rather than scene objects.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static AccountManager;

public class AccountTests : SceneTest
{
    AccountManager account { get { return scene.accountManager; } }

    [Fact]
    public void NewUserGetsTheWelcomeScreen()
    {
        // Typed before Start so the test can see the welcome setup clear the field.
        account.IF_Username.text = "typed before";
        scene.Start();
        Assert.True(account.welcomeScreen.activeSelf);
        Assert.False(account.mainMenuScreen.activeSelf);
        Assert.Equal("", account.IF_Username.text);
        Assert.Equal("Play", account.welcomeScreenTitleAnimator.trigger);
    }

    [Fact]
    public void SavedProfileOpensTheMainMenuWithItsSettings()
    {
        // Enums are written as numbers: the assertions show appearance 1 as dark mode and language
        // 1 as English. fullScreen and autoStart are left out of the JSON.
        File.WriteAllText(path(), "{\"username\":\"Mia\",\"permissionState\":0,\"appearance\":1,\"klasse\":\"10b\",\"language\":1}");
        scene.Start();
        Assert.True(account.mainMenuScreen.activeSelf);
        Assert.False(account.welcomeScreen.activeSelf);
        Assert.Equal("Mia", account.currentUsername);
        Assert.Equal("10b", account.txt_subtitle_class.text);
        // texts[2] is the Calendar menu label, after the title and the create-account label.
        Assert.Equal("Calendar", scene.languageManager.texts[2].text);
        Assert.Equal(AppearanceMode.darkmode, AppearanceManager.selectedAppearanceMode);
        // The dark sprite shows that LoadSettings switched the appearance, because the saved mode
        // differed from the selected one.
        Assert.Same(scene.mainManager.darkModeSprites[0], scene.mainManager.mainMenuButtonImages[0].sprite);
    }

    [Fact]
    public void CreateAccountSavesABasicProfileAndADesktopShortcut()
    {
        scene.Start();
        account.IF_Username.text = "Mia";
        account.CreateAccount();
        AccountData data = GetJson();
        // All five values are compared at once as a tuple, which checks the defaults that account
        // creation stores.
        Assert.Equal(("Mia", PermissionState.basic, AppearanceMode.lightmode, Languages.english, false), (data.username, data.permissionState, data.appearance, data.language, data.fullScreen));
        Assert.True(File.Exists(desktopShortcut));
        Assert.False(account.welcomeScreen.activeSelf);
        Assert.True(account.mainMenuScreen.activeSelf);
    }

    [Fact]
    public void SaveSettingsAppliesWindowModeAutostartAndTheWholeProfile()
    {
        // Full screen true is expected to give 1920x1080; the call with defaults below expects
        // 960x540 windowed.
        account.SaveSettingsJson("Mia", PermissionState.school, AppearanceMode.darkmode, "10b", Languages.deutsch, true, true);
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.True(File.Exists(startupShortcut));
        Assert.Equal(PermissionState.school, GetJson().permissionState);
        Assert.Equal("10b", account.txt_subtitle_class.text);
        Assert.Equal("Kalender", scene.languageManager.texts[2].text);
        Assert.Equal(AppearanceMode.darkmode, AppearanceManager.selectedAppearanceMode);

        // With only a username, every other setting takes its default: basic permission, light
        // mode, empty class, windowed, and no autostart shortcut.
        account.SaveSettingsJson("Mia");
        Assert.Equal((960, 540, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.False(File.Exists(startupShortcut));
        Assert.Equal((PermissionState.basic, ""), (GetJson().permissionState, account.txt_subtitle_class.text));
        Assert.Equal(AppearanceMode.lightmode, AppearanceManager.selectedAppearanceMode);
    }

    [Fact]
    public void DeleteAccountRemovesTheProfileAndFallsBackToGerman()
    {
        // The named argument leaves the other settings at their defaults.
        account.SaveSettingsJson("Mia", language: Languages.english);
        account.settingsScreen.SetActive(true);
        account.DeleteAccount();
        Assert.False(File.Exists(path()));
        Assert.False(account.settingsScreen.activeSelf);
        Assert.True(account.welcomeScreen.activeSelf);
        // GetJson still returns a profile after the file is gone, and its language is German.
        // SetText then picks the German text.
        Assert.Equal(Languages.deutsch, GetJson().language);
        Assert.Equal("Hallo", LanguageManager.SetText("Hallo", "Hello"));
    }

    [Fact]
    public void AppearanceMirrorsGreysKeepsColoursAndSwapsSprites()
    {
        AppearanceManager appearance = scene.appearanceManager;
        // Captured before the switch so the accent colour can be compared afterwards.
        Color accent = appearance.images[1].color;
        appearance.SetAppearance();
        // The third argument compares to three decimal places, which absorbs float rounding in 1 −
        // 0.9.
        Assert.Equal(0.1f, appearance.images[0].color.r, 3);
        Assert.Equal(accent, appearance.images[1].color);
        Assert.Equal(0.9f, appearance.texts[0].color.g, 3);
        Assert.Equal(0.1f, appearance.buttons[0].colors.pressedColor.b, 3);
        Assert.Equal(0.1f, appearance.IFs[0].colors.normalColor.r, 3);
        Assert.Same(scene.mainManager.darkModeSprites[1], scene.mainManager.mainMenuButtonImages[1].sprite);
        // In dark mode SetColor returns its second argument; after switching back it returns the
        // first.
        Assert.Equal(Color.red, AppearanceManager.SetColor(Color.green, Color.red));

        appearance.SetAppearance();
        Assert.Equal(0.9f, appearance.images[0].color.r, 3);
        Assert.Same(scene.mainManager.lightModeSprites[1], scene.mainManager.mainMenuButtonImages[1].sprite);
        Assert.Equal(Color.green, AppearanceManager.SetColor(Color.green, Color.red));
    }

    [Fact]
    public void AppearanceReloadsTheSubstitutionPlanOnlyBeyondBasicPermission()
    {
        // With basic permission the appearance switch leaves the loaded flag alone.
        account.SaveSettingsJson("Mia", PermissionState.basic);
        VertretungsplanManager.vertretungsplanIsLoaded = true;
        scene.appearanceManager.SetAppearance();
        Assert.True(VertretungsplanManager.vertretungsplanIsLoaded);

        // With a permission above basic the switch clears the flag, so the plan gets loaded again.
        account.SaveSettingsJson("Mia", PermissionState.klasse);
        scene.appearanceManager.SetAppearance();
        Assert.False(VertretungsplanManager.vertretungsplanIsLoaded);
    }

    [Fact]
    public void LanguageSetsTheLabelsAndSetTextFollowsTheProfile()
    {
        scene.languageManager.setLanguage(Languages.deutsch);
        // The "/n" in the language arrays comes out as a real line break.
        Assert.Equal("Willkommen\nin der SchoolApp", scene.languageManager.texts[0].text);
        scene.languageManager.setLanguage(Languages.english);
        Assert.Equal("Welcome\nto the SchoolApp", scene.languageManager.texts[0].text);

        account.SaveSettingsJson("Mia", language: Languages.english);
        Assert.Equal("Hello", LanguageManager.SetText("Hallo", "Hello"));
    }
}
