// The start: it does Unity's part and no more. It creates the boot object with DriverManager and the
// start screen, runs the frame loop, and reads typed lines as a player's hands, from a file named on
// the command line or from standard input:
//   tap <object path>   a click on that object (GameObject.Find path, e.g. UIRoot/UIMain/ObjStartGame)
//   touch <x> <y>       a press and release on the screen, read through Input
//   drag <x1> <y1> <x2> <y2>  a press at the first point, held while it moves to the second, then released
//   wait <seconds>      runs the frames of that much game time
//   show                prints the open panels and the text of their active labels, then under [GUI]
//                       what the last frame's OnGUI drew
//   quit                ends the program
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
    const int DragFrames = 10;
    const string GameServerSetting = "GAME_SERVER_URL";

    public static GameServer.StandInServer Server;

    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Start();
        string line;
        while (!EngineLoop.QuitRequested && (line = input.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.Write(Execute(line));
        }
        return 0;
    }

    /// <summary>
    /// What the boot scene held: the driver, then the start screen over the UI root it made.
    /// </summary>
    public static void Start()
    {
        // The game server stand-in, unless the setting names a server.
        if (Environment.GetEnvironmentVariable(GameServerSetting) == null)
        {
            Server = new GameServer.StandInServer();
            Environment.SetEnvironmentVariable(GameServerSetting, Server.Url);
        }
        EngineLoop.Reset();
        new GameObject("DriverManager").AddComponent<DriverManager>();
        UIPanelManager.Instance.OpenUI(GameStart.UIName);
        EngineLoop.Frame();
    }

    /// <summary>
    /// Carries out one typed line and returns what it prints.
    /// </summary>
    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return string.Empty;
        }
        switch (words[0])
        {
            case "tap":
                GameObject target = GameObject.Find(line.Trim().Substring(4).Trim());
                if (target == null)
                {
                    return "no such object\n";
                }
                UICamera.Notify(target, "OnClick", null);
                EngineLoop.Frame();
                return string.Empty;
            case "touch":
                EngineLoop.Touch(new Vector2(float.Parse(words[1]), float.Parse(words[2])));
                EngineLoop.Frame();
                EngineLoop.Frame();
                return string.Empty;
            case "drag":
                EngineLoop.Drag(new Vector2(float.Parse(words[1]), float.Parse(words[2])), new Vector2(float.Parse(words[3]), float.Parse(words[4])), DragFrames);
                for (int i = 0; i < DragFrames + 2; i++)
                {
                    EngineLoop.Frame();
                }
                return string.Empty;
            case "wait":
                EngineLoop.Run(float.Parse(words[1]));
                return string.Empty;
            case "show":
                return Show();
            case "quit":
                Application.Quit();
                return string.Empty;
        }
        return "unknown command\n";
    }

    static string Show()
    {
        StringBuilder text = new StringBuilder();
        foreach (UIPanelBase panel in UIPanelManager.Instance.GetOpenedUI())
        {
            text.AppendLine("[" + panel.GetUIName() + "]");
            foreach (UILabel label in panel.GetComponentsInChildren<UILabel>())
            {
                if (!string.IsNullOrEmpty(label.text))
                {
                    text.AppendLine("  " + Path(label.transform, panel.transform) + ": " + label.text);
                }
            }
        }
        if (GUI.Drawn.Count > 0)
        {
            text.AppendLine("[GUI]");
            GUI.Drawn.ForEach(line => text.AppendLine("  " + line));
        }
        return text.ToString();
    }

    static string Path(Transform t, Transform root)
    {
        return t == root ? root.name : Path(t.parent, root) + "/" + t.name;
    }
}
