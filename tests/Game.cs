using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using Xunit;

// The game keeps its state in statics, as Unity scripts do: each test starts the host in a load
// context of its own, like a new start of the app, and plays it with the host's commands.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : AssemblyLoadContext
{
    private static readonly string Dir = AppContext.BaseDirectory;
    private readonly Type host;
    public string Last = "";

    // Saved values as "key=value" are set before the first frame.
    public Game(params string[] saved) : base(isCollectible: true)
    {
        host = LoadFromAssemblyPath(Path.Combine(Dir, "example.dll")).GetType("Host");
        LoadFromAssemblyName(new AssemblyName("UnityEngine"));
        LoadFromAssemblyName(new AssemblyName("Assembly-CSharp"));
        foreach (string s in saved)
            Call("UnityEngine.PlayerPrefs", "SetInt", s.Split('=')[0], int.Parse(s.Split('=')[1]));
        Out(() => host.GetMethod("Start").Invoke(null, null));
    }

    protected override Assembly Load(AssemblyName name) =>
        name.Name == "UnityEngine" || name.Name == "Assembly-CSharp" ? LoadFromAssemblyPath(Path.Combine(Dir, name.Name + ".dll")) : null;

    private string Out(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    // Runs the host's commands, one a line; returns what they printed.
    public string Do(string commands) =>
        Last = Out(() => { foreach (string c in commands.Split('\n')) host.GetMethod("Run").Invoke(null, new object[] { c.Trim() }); });

    // The last frame's buttons, as "text|colour".
    public string[] Buttons => Do("buttons").Split('\n').Where(l => l.StartsWith(" ")).Select(l => Regex.Match(l, "\"(.*)\" (.*)").Groups).Select(g => g[1] + "|" + g[2].Value.Trim()).ToArray();

    // Presses the first button with this text.
    public string Press(string text)
    {
        int n = Array.FindIndex(Buttons, b => b.StartsWith(text + "|"));
        Assert.True(n >= 0, "no button " + text + " in " + Last);
        return Do("press " + (n + 1));
    }

    // The active object's line of the host's "objects", without its path; null when it is not shown.
    public string Object(string path) =>
        Do("objects").Split('\n').Where(l => l.StartsWith(path + " ")).Select(l => l.Substring(path.Length + 1).Trim()).FirstOrDefault();

    // The object's position as x, y, z.
    public float[] Position(string path) =>
        Regex.Match(Object(path), @"^\((.*?), (.*?), (.*?)\)").Groups.Values.Skip(1).Select(g => float.Parse(g.Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();

    public object Call(string type, string method, params object[] args) => TypeNamed(type).GetMethod(method).Invoke(null, args);
    public object Get(string type, string field) => TypeNamed(type).GetField(field).GetValue(null);
    public void Set(string type, string field, object value) => TypeNamed(type).GetField(field).SetValue(null, value);
    public int Saved(string key) => (int)Call("UnityEngine.PlayerPrefs", "GetInt", key);

    private Type TypeNamed(string name) => Assemblies.Select(a => a.GetType(name)).First(t => t != null);

    // From the logo to car selection.
    public Game ToCars()
    {
        Do("frames 2");
        Press("");
        Do("frames 3");
        return this;
    }

    // From car selection into a run with the car shown.
    public Game ToRun()
    {
        Press("Play");
        Do("frames 30");
        return this;
    }
}
