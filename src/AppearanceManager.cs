/*
 * Switches the interface between light and dark mode by flipping a static mode flag and rewriting
 * the colors of the UI elements assigned in the inspector. Only grey colors, whose red, green and
 * blue are equal, are mirrored around a per-kind difference value, so calling SetAppearance twice
 * restores the original colors. The static SetColor and SetSprite let other code pick a light or
 * dark variant from the same flag.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AppearanceManager : MonoBehaviour
{
    public MainManager mainManager;
    /// <summary>
    /// Each difference is the sum that a grey channel and its inverted value add up to. Separate
    /// values let images, texts, buttons and input fields use different grey ranges.
    /// </summary>
    public float imageDifference;
    public float textDifference;
    public float buttonDifference;
    public float IFifference;

    public Image[] images;
    public Button[] buttons;
    public TextMeshProUGUI[] texts;
    public TMP_InputField[] IFs;
    /// <summary>
    /// The flag is static, so it is shared by every AppearanceManager and read by SetColor and
    /// SetSprite without an instance. It starts as light mode until changed.
    /// </summary>
    [HideInInspector]public static AccountManager.AppearanceMode selectedAppearanceMode = AccountManager.AppearanceMode.lightmode;

    //Toggles light/dark mode and inverts all grey UI colors
    public void SetAppearance()
    {
        // The flag flips first, so everything called later in this method sees the new mode.
        if (selectedAppearanceMode == AccountManager.AppearanceMode.lightmode)
            selectedAppearanceMode = AccountManager.AppearanceMode.darkmode;
        else if(selectedAppearanceMode == AccountManager.AppearanceMode.darkmode)
            selectedAppearanceMode = AccountManager.AppearanceMode.lightmode;

        foreach (Image image in images)
        {
            image.color = invertColor(image.color, imageDifference);
        }
        foreach (TextMeshProUGUI text in texts)
        {
            text.color = invertColor(text.color, textDifference);
        }
        foreach (Button button in buttons)
        {
            // ColorBlock is a struct copied out of the button, so a new block is built and
            // assigned back. The multiplier and fade duration are carried over unchanged.
            button.colors = new ColorBlock()
            {
                normalColor = invertColor(button.colors.normalColor, buttonDifference),
                highlightedColor = invertColor(button.colors.highlightedColor, buttonDifference),
                pressedColor = invertColor(button.colors.pressedColor, buttonDifference),
                selectedColor = invertColor(button.colors.selectedColor, buttonDifference),
                disabledColor = invertColor(button.colors.disabledColor, buttonDifference),
                colorMultiplier = button.colors.colorMultiplier,
                fadeDuration = button.colors.fadeDuration
            };
        }

        foreach (TMP_InputField IF in IFs)
        {
            IF.colors = new ColorBlock()
            {
                normalColor = invertColor(IF.colors.normalColor, IFifference),
                highlightedColor = invertColor(IF.colors.highlightedColor, IFifference),
                pressedColor = invertColor(IF.colors.pressedColor, IFifference),
                selectedColor = invertColor(IF.colors.selectedColor, IFifference),
                disabledColor = invertColor(IF.colors.disabledColor, IFifference),
                colorMultiplier = IF.colors.colorMultiplier,
                fadeDuration = IF.colors.fadeDuration
            };
        }
        mainManager.SetMainMenuButtons();

        // The profile is read from config.json on every toggle, and only profiles above basic
        // permission get VertretungsplanManager's loaded flag reset.
        if(AccountManager.GetJson().permissionState != AccountManager.PermissionState.basic)
            VertretungsplanManager.vertretungsplanIsLoaded = false;
    }
    private Color invertColor(Color color, float difference)
    {
        // The grey test requires all three channels to be equal. With difference 1, (0.2, 0.2,
        // 0.2) becomes (0.8, 0.8, 0.8), and inverting again gives 0.2 back; alpha is kept and any
        // tinted color passes through unchanged.
        if (color.r == color.g && color.r == color.b && color.g == color.b)
        {
            return new Color(difference - color.r, difference - color.g, difference - color.b, color.a);
        }
        return color;
    }
    /// <summary>
    /// Returns the light variant for light mode and also for any mode value other than the two
    /// known ones.
    /// </summary>
    public static Color SetColor(Color lightMode, Color darkMode)
    {
        if (selectedAppearanceMode == AccountManager.AppearanceMode.lightmode)
            return lightMode;
        else if (selectedAppearanceMode == AccountManager.AppearanceMode.darkmode)
            return darkMode;
        return lightMode;
    }
    /// <summary>
    /// Makes the same choice as SetColor, for sprites.
    /// </summary>
    public static Sprite SetSprite(Sprite lightMode, Sprite darkMode)
    {
        if (selectedAppearanceMode == AccountManager.AppearanceMode.lightmode)
            return lightMode;
        else if (selectedAppearanceMode == AccountManager.AppearanceMode.darkmode)
            return darkMode;
        return lightMode;
    }
}
