using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The engine's part: loads the scene, runs its first frame, then reads standard input a line at a time.
// "<object> <member> [arguments…]" calls that public method (printing what it returns), or sets (with
// no argument, prints) that public field or property, on one of the object's components, as a tap, a
// button's On Click or another script would; "<object> SetActive true|false" shows or hides the object;
// "wait <seconds>" runs the frames, 30 a second. After each line it prints the texts and sliders on screen.
Scene.Load();
Host.Frame(Scene.FrameTime);
Show();
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length < 2)
        continue;
    Console.WriteLine("> " + line);
    try
    {
        if (words[0] == "wait")
            for (int frames = (int)MathF.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Scene.FrameTime); frames > 0; frames--)
                Host.Frame(Scene.FrameTime);
        else
            Tap(words[0], words[1], words.Skip(2).ToArray());
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
    Show();
}

static void Tap(string objectName, string member, string[] args)
{
    var gameObject = Host.Objects.FirstOrDefault(g => g.name == objectName) ?? throw new ArgumentException("no object " + objectName);
    if (member == "SetActive")
    {
        gameObject.SetActive(bool.Parse(args[0]));
        return;
    }
    foreach (var component in gameObject.transform.GetComponentsInChildren(typeof(Component)).Where(c => c.gameObject == gameObject))
    {
        var type = component.GetType();
        var method = type.GetMethods().FirstOrDefault(m => m.Name == member && m.GetParameters().Length == args.Length);
        if (method != null)
        {
            var result = method.Invoke(component, method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray());
            if (method.ReturnType != typeof(void))
                Console.WriteLine(objectName + " " + member + " = " + result);
            return;
        }
        var field = type.GetField(member);
        var property = type.GetProperty(member);
        if (field == null && property == null)
            continue;
        if (args.Length == 0)
            Console.WriteLine(objectName + " " + member + " = " + (field != null ? field.GetValue(component) : property.GetValue(component)));
        else if (field != null)
            field.SetValue(component, Parse(args[0], field.FieldType));
        else
            property.SetValue(component, Parse(args[0], property.PropertyType));
        return;
    }
    throw new ArgumentException(objectName + " has no " + member);
}

static object Parse(string text, Type type)
{
    if (type != typeof(Vector3))
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    var xyz = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
    return new Vector3(xyz[0], xyz[1], xyz[2]);
}

static void Show()
{
    foreach (var gameObject in Host.Objects.Where(g => g.activeInHierarchy))
    {
        var text = gameObject.GetComponent<Text>();
        var slider = gameObject.GetComponent<Slider>();
        if (text && text.text != "")
            Console.WriteLine("  [" + gameObject.name + "] " + text.text);
        if (slider)
            Console.WriteLine("  [" + gameObject.name + "] " + slider.value + " / " + slider.maxValue);
    }
}
