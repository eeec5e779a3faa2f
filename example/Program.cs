using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part at run time: loads and starts the scene, then takes each line of standard input as
/// typing ("Manager.field = value"), a click or call ("Manager.Method arg…") or "show".
/// </summary>
public static class Program
{
    public static void Main()
    {
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        SynchronizationContext.SetSynchronizationContext(new ConsoleContext());
        Scene scene = new Scene();
        Run(scene.Start);
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(() => Execute(scene, line.Trim()));
    }

    /// <summary>An exception is printed, as Unity's console does, and the program goes on.</summary>
    static void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Exception error = e is TargetInvocationException ? e.InnerException : e;
            Console.WriteLine(error.GetType().Name + ": " + error.Message);
        }
    }

    /// <summary>
    /// Runs what async methods post on the thread pool; an async void method's error is printed, as
    /// Unity's context logs it, and does not end the program.
    /// </summary>
    class ConsoleContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback callback, object state) { ThreadPool.QueueUserWorkItem(_ => Run(() => callback(state))); }
    }

    static void Execute(Scene scene, string line)
    {
        if (line == "show")
        {
            foreach (GameObject root in scene.roots)
                Show(root.transform, 0);
            Console.WriteLine("Screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " windowed"));
            return;
        }
        if (line.Length == 0)
            return;
        string[] words = line.Split(' ');
        string[] target = words[0].Split('.');
        MonoBehaviour behaviour = scene.behaviours.First(b => b.GetType().Name == target[0]);
        if (words.Length > 1 && words[1] == "=")
        {
            object field = behaviour.GetType().GetField(target[1]).GetValue(behaviour);
            string value = string.Join(" ", words.Skip(2));
            if (field is Toggle toggle)
                toggle.isOn = bool.Parse(value);
            else
                ((TMP_InputField)field).text = value;
            return;
        }
        MethodInfo method = behaviour.GetType().GetMethod(target[1]);
        object[] args = method.GetParameters().Select((parameter, i) => i + 1 < words.Length
            ? (parameter.ParameterType.IsEnum ? Enum.Parse(parameter.ParameterType, words[i + 1]) : Convert.ChangeType(words[i + 1], parameter.ParameterType))
            : parameter.DefaultValue).ToArray();
        object result = method.Invoke(behaviour, args);
        if (result is Task task)
            task.GetAwaiter().GetResult();
        else if (result != null)
            Console.WriteLine(JsonConvert.SerializeObject(result, Formatting.Indented));
    }

    /// <summary>One object a line, indented by depth, with what its components hold.</summary>
    static void Show(Transform transform, int depth)
    {
        GameObject gameObject = transform.gameObject;
        string line = new string(' ', 2 * depth) + gameObject.name + (gameObject.activeSelf ? "" : " [inactive]");
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            if (component is TextMeshProUGUI text)
                line += " text=\"" + text.text?.Replace("\n", "\\n") + "\"";
            if (component is TMP_InputField field)
                line += " input=\"" + field.text + "\"";
            if (component is Toggle toggle)
                line += " isOn=" + toggle.isOn;
            if (component is Image image && image.sprite != null)
                line += " sprite=" + image.sprite.name;
            if (component is Graphic graphic)
                line += " color=" + graphic.color;
            if (component is Selectable selectable)
                line += " colors=" + selectable.colors.normalColor;
            if (component is Animator animator && animator.trigger != null)
                line += " trigger=" + animator.trigger;
        }
        Console.WriteLine(line);
        foreach (Transform child in transform)
            Show(child, depth + 1);
    }
}
