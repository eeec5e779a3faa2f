/*
 * Builds the app's object tree by hand. One "Managers" root carries every manager component and
 * the references between them, and a "Canvas" root holds the screens, menu buttons, calculator
 * fields and calendar templates, with each field assigned directly. The constructor has to finish
 * before Start, which calls each manager's Start by reflection in the order the components were
 * added. The host reaches the managers through behaviours by type name. The appearance arrays are
 * gathered last, because they collect components from the finished canvas.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scene: builds the GameObjects as the app's scene holds them and wires every
/// inspector field that the scripts use, as Unity does when it loads the scene.
/// </summary>
public class Scene
{
    /// <summary>
    /// Only objects made by Root go in here, in creation order (Managers, then Canvas). The
    /// calendar templates made with new GameObject have no parent, so neither the "show" listing
    /// nor any GetComponentsInChildren on the canvas reaches them.
    /// </summary>
    public readonly List<GameObject> roots = new List<GameObject>();
    public readonly GameObject managers;
    public readonly MainManager mainManager;
    public readonly AccountManager accountManager;
    public readonly SettingsManager settingsManager;
    public readonly LanguageManager languageManager;
    public readonly AppearanceManager appearanceManager;
    public readonly CalculationManager calculationManager;
    public readonly CalendarManager calendarManager;

    /// <summary>
    /// The two greys mirror each other (0.9 = 1 − 0.1). The appearance test relies on this when it
    /// expects Background to go from 0.9 to 0.1 and labels from 0.1 to 0.9.
    /// </summary>
    static readonly Color light = new Color(0.9f, 0.9f, 0.9f), dark = new Color(0.1f, 0.1f, 0.1f);

    public Scene()
    {
        managers = Root("Managers");
        // Components are added in this order, and behaviours returns them in the same order, so
        // MainManager's Start runs before the other managers'.
        mainManager = managers.AddComponent<MainManager>();
        accountManager = managers.AddComponent<AccountManager>();
        settingsManager = managers.AddComponent<SettingsManager>();
        languageManager = managers.AddComponent<LanguageManager>();
        appearanceManager = managers.AddComponent<AppearanceManager>();
        calculationManager = managers.AddComponent<CalculationManager>();
        calendarManager = managers.AddComponent<CalendarManager>();
        // Only these cross-references are set; every other manager field that points at another
        // manager stays null.
        mainManager.accountManager = accountManager;
        mainManager.languageManager = languageManager;
        mainManager.appearanceManager = appearanceManager;
        accountManager.mainManager = mainManager;
        accountManager.settingsManager = settingsManager;
        accountManager.languageManager = languageManager;
        appearanceManager.mainManager = mainManager;

        Transform canvas = Root("Canvas").transform;
        Image background = Add<Image>(canvas, "Background", light);
        // Accent is the one image with a non-grey colour; the appearance test expects it to keep
        // that colour through a switch.
        Image accent = Add<Image>(canvas, "Accent", new Color(0.2f, 0.5f, 0.9f));

        // Starts inactive; MainManager's Start either shows the main menu or calls
        // SetUpWelcomeScreen, which decides what becomes visible.
        Transform welcome = Child(canvas, "WelcomeScreen", false);
        TextMeshProUGUI title = Add<TextMeshProUGUI>(welcome, "Title", dark);
        accountManager.welcomeScreen = welcome.gameObject;
        // The Animator sits on the Title object, so a trigger that has been set shows on the Title
        // line of the "show" listing.
        accountManager.welcomeScreenTitleAnimator = title.gameObject.AddComponent<Animator>();
        accountManager.IF_Username = Add<TMP_InputField>(welcome, "IF_Username", light);
        Button createAccount = Add<Button>(welcome, "bt_CreateAccount", light);
        TextMeshProUGUI createLabel = Add<TextMeshProUGUI>(createAccount.transform, "Label", dark);

        Transform mainMenu = Child(canvas, "MainMenuScreen", false);
        accountManager.mainMenuScreen = mainMenu.gameObject;
        accountManager.txt_subtitle_class = Add<TextMeshProUGUI>(mainMenu, "txt_subtitle_class", dark);
        string[] menu = { "Calendar", "Calculator", "Settings" };
        List<TextMeshProUGUI> menuLabels = new List<TextMeshProUGUI>();
        // Three parallel arrays indexed by menu position; SetMainMenuButtons pairs image i with
        // sprite pair i. For example, i = 1 gives bt_Calculator with Calculator_light and
        // Calculator_dark.
        mainManager.lightModeSprites = new Sprite[menu.Length];
        mainManager.darkModeSprites = new Sprite[menu.Length];
        mainManager.mainMenuButtonImages = new Image[menu.Length];
        for (int i = 0; i < menu.Length; i++)
        {
            Button button = Add<Button>(mainMenu, "bt_" + menu[i], light);
            // Each button also gets an Image on its own GameObject, which is what Selectable.image
            // returns.
            mainManager.mainMenuButtonImages[i] = button.gameObject.AddComponent<Image>();
            // Buttons start with the light sprite, matching the light Background.
            mainManager.mainMenuButtonImages[i].sprite = mainManager.lightModeSprites[i] = new Sprite { name = menu[i] + "_light" };
            mainManager.darkModeSprites[i] = new Sprite { name = menu[i] + "_dark" };
            menuLabels.Add(Add<TextMeshProUGUI>(button.transform, "Label", dark));
        }

        Transform settings = Child(canvas, "SettingsScreen", false);
        accountManager.settingsScreen = settings.gameObject;
        // An inactive child of the inactive settings screen.
        settingsManager.DateTimeSubScreen = Child(settings, "DateTimeSubScreen", false).gameObject;

        // Unlike the welcome, menu and settings screens, the calculator and calendar screens are
        // created active.
        Transform calculator = Child(canvas, "CalculatorScreen", true);
        CalculationManager calc = calculationManager;
        calc.IF_Seite_a = Add<TMP_InputField>(calculator, "IF_Seite_a", light);
        calc.IF_Seite_b = Add<TMP_InputField>(calculator, "IF_Seite_b", light);
        calc.IF_Seite_c = Add<TMP_InputField>(calculator, "IF_Seite_c", light);
        calc.IF_alpha = Add<TMP_InputField>(calculator, "IF_alpha", light);
        calc.IF_beta = Add<TMP_InputField>(calculator, "IF_beta", light);
        calc.IF_gamma = Add<TMP_InputField>(calculator, "IF_gamma", light);
        calc.IF_height = Add<TMP_InputField>(calculator, "IF_height", light);
        calc.IF_umfang = Add<TMP_InputField>(calculator, "IF_umfang", light);
        calc.IF_flaeche = Add<TMP_InputField>(calculator, "IF_flaeche", light);
        calc.IF_q = Add<TMP_InputField>(calculator, "IF_q", light);
        calc.IF_p = Add<TMP_InputField>(calculator, "IF_p", light);
        calc.toggl_a = Add<Toggle>(calculator, "toggl_a", light);
        calc.toggl_b = Add<Toggle>(calculator, "toggl_b", light);
        calc.toggl_c = Add<Toggle>(calculator, "toggl_c", light);

        Transform calendar = Child(canvas, "CalendarScreen", true);
        calendarManager.scrollRect = Add<ScrollRect>(calendar, "Scroll View", light);
        // A "Content" child with a vertical layout is made under the scroll view.
        Add<VerticalLayoutGroup>(calendarManager.scrollRect.transform, "Content", light);
        // The templates from here to the event element are not under the canvas, so they are left
        // out of the appearance arrays and the listing. The event template carries an Image and
        // the Summary and Description labels as children, so copies of it get all three.
        calendarManager.verticalLayoutGroup = new GameObject("List").AddComponent<VerticalLayoutGroup>();
        calendarManager.horizontalLayout = new GameObject("Row").AddComponent<HorizontalLayoutGroup>();
        calendarManager.txt_Date = new GameObject("Date").AddComponent<TextMeshProUGUI>();
        calendarManager.eventElement = new GameObject("Event").AddComponent<Button>();
        calendarManager.eventElement.gameObject.AddComponent<Image>();
        Add<TextMeshProUGUI>(calendarManager.eventElement.transform, "Summary", dark);
        Add<TextMeshProUGUI>(calendarManager.eventElement.transform, "Description", dark);
        // One colour per event category, each kept as set here.
        calendarManager.colorHausaufgabe = new Color(0.2f, 0.6f, 0.3f);
        calendarManager.colorTest = new Color(0.9f, 0.2f, 0.2f);
        calendarManager.colorErinnerung = new Color(0.3f, 0.5f, 0.9f);
        calendarManager.colorInformation = new Color(1f, 0.8f, 0.2f);
        calendarManager.colorVideokonferenz = new Color(0.6f, 0.3f, 0.8f);
        calendarManager.colorSpecific = new Color(0.5f, 0.8f, 0.9f);

        // The order is title, create-account label, then the three menu labels. This order has to
        // match the deutsch and english arrays index for index, so texts[2] is the Calendar button
        // ("Kalender" or "Calendar").
        languageManager.texts = new[] { title, createLabel }.Concat(menuLabels).ToArray();
        // The tests expect setLanguage to turn the "/n" in these strings into a line break.
        languageManager.deutsch = new[] { "Willkommen/nin der SchoolApp", "Konto erstellen", "Kalender", "Rechner", "Einstellungen" };
        languageManager.english = new[] { "Welcome/nto the SchoolApp", "Create account", "Calendar", "Calculator", "Settings" };

        appearanceManager.imageDifference = appearanceManager.textDifference = appearanceManager.buttonDifference = appearanceManager.IFifference = 1;
        appearanceManager.images = new[] { background, accent };
        // Gathered depth first over the finished canvas, so texts[0] is the welcome Title,
        // buttons[0] is bt_CreateAccount and IFs[0] is IF_Username. Inactive screens are included.
        appearanceManager.texts = canvas.GetComponentsInChildren<TextMeshProUGUI>();
        appearanceManager.buttons = canvas.GetComponentsInChildren<Button>();
        appearanceManager.IFs = canvas.GetComponentsInChildren<TMP_InputField>();
    }

    /// <summary>
    /// Recomputed on each read from the Managers object; RectTransform is not a MonoBehaviour, so
    /// only the seven managers come back.
    /// </summary>
    public MonoBehaviour[] behaviours { get { return managers.GetComponents<MonoBehaviour>(); } }

    /// <summary>Calls Start where a behaviour has one, as Unity does when the scene is loaded.</summary>
    public void Start()
    {
        // Looks for an instance Start, public or private; a manager without one, such as
        // SettingsManager, is skipped through the null-conditional call.
        foreach (MonoBehaviour behaviour in behaviours)
            behaviour.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }

    /// <summary>
    /// A top-level object is also recorded in roots so the host can list it.
    /// </summary>
    GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        roots.Add(root);
        return root;
    }

    /// <summary>
    /// The parent is set first, then the active flag, so inactive screens still sit in the tree and
    /// are found by searches over it.
    /// </summary>
    static Transform Child(Transform parent, string name, bool active)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        child.SetActive(active);
        return child.transform;
    }

    /// <summary>A child holding a component of type T in the given colour.</summary>
    static T Add<T>(Transform parent, string name, Color color) where T : Component, new()
    {
        // The child itself is always active. Graphics (Image, text) take the colour directly;
        // Selectables (Button, Toggle, input field) take it in every colour state with multiplier
        // 1. Scroll views and layout groups get neither, so their colour argument has no effect.
        T component = Child(parent, name, true).gameObject.AddComponent<T>();
        if (component is Graphic graphic)
            graphic.color = color;
        if (component is Selectable selectable)
            selectable.colors = new ColorBlock { normalColor = color, highlightedColor = color, pressedColor = color, selectedColor = color, disabledColor = color, colorMultiplier = 1, fadeDuration = 0.1f };
        return component;
    }
}
