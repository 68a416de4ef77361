using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the menu, then reads the player's input, one command a line, until the
/// input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// Registers the scenes, loads the menu and runs its first frame.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        Engine.Load(0);
        Engine.Run(1f / 60);
        Console.WriteLine("commands: call <Component> <Method> [argument] | set <object> <Component> <member> <value> | wait <seconds> | show");
    }

    /// <summary>
    /// Runs one command; a bad line prints its error.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "call":
                    Call(ComponentType(words[1]), words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "set":
                    Set(words[1], ComponentType(words[2]), words[3], words[4]);
                    break;
                case "wait":
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.GetBaseException().Message);
        }
    }

    /// <summary>
    /// What a button's On Click or the physics engine does: the method on the first active object
    /// holding that component, with the argument as the parameter's type; a Collider or Collision
    /// is a contact with a new object of that tag. One frame runs after it.
    /// </summary>
    static void Call(Type type, string methodName, string argument)
    {
        Component target = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
        MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (target == null || method == null)
        {
            throw new ArgumentException("no active " + type.Name + " with a method " + methodName);
        }
        GameObject contact = null;
        object[] arguments = method.GetParameters().Select(p =>
        {
            if (p.ParameterType != typeof(Collider) && p.ParameterType != typeof(Collision))
            {
                return Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture);
            }
            contact = new GameObject("contact");
            contact.tag = argument;
            return p.ParameterType == typeof(Collision) ? new Collision(contact) : (object)contact.AddComponent<Collider>();
        }).ToArray();
        try
        {
            method.Invoke(target, arguments);
        }
        finally
        {
            if (contact != null)
            {
                contact.SetActive(false);
            }
            Engine.Run(1f / 60);
        }
    }

    /// <summary>
    /// What the player's hands or an animation do to a value. One frame runs after it.
    /// </summary>
    static void Set(string objectName, Type type, string member, string value)
    {
        GameObject target = Find(objectName);
        Component component = target == null ? null : target.GetComponent(type);
        FieldInfo field = type.GetField(member);
        if (component == null || field == null)
        {
            throw new ArgumentException("no " + objectName + " with a " + type.Name + "." + member);
        }
        field.SetValue(component, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
        Engine.Run(1f / 60);
    }

    static Type ComponentType(string name)
    {
        Type type = new[] { typeof(GamePlay).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        if (type == null)
        {
            throw new ArgumentException("unknown component " + name);
        }
        return type;
    }

    /// <summary>
    /// The object of that name, an active one first.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
    }

    /// <summary>
    /// The screen as text: the scene, timeScale and each active object by its path.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevel + ", timeScale " + Time.timeScale);
        foreach (GameObject o in Engine.Objects.Where(o => o.transform.parent == null))
        {
            Show(o, o.name);
        }
    }

    static void Show(GameObject o, string path)
    {
        if (!o.activeSelf)
        {
            return;
        }
        Text text = o.GetComponent<Text>();
        Button button = o.GetComponent<Button>();
        Image image = o.GetComponent<Image>();
        Console.WriteLine(path
            + (text != null ? " \"" + text.text + "\"" : "")
            + (button != null ? (button.interactable ? " [interactable]" : " [not interactable]") : "")
            + (image != null && image.sprite != null ? " sprite " + image.sprite.name : "")
            + (o.transform.position.Equals(Vector3.zero) ? "" : " at " + o.transform.position));
        foreach (Transform child in o.transform)
        {
            Show(child.gameObject, path + "/" + child.gameObject.name);
        }
    }
}
