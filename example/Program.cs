// Example host, in place of the Unity player: it sets up the scenes (Scenes.cs), loads the one
// named on the command line (default "mainMenu"; "gamepad" after it connects a gamepad first),
// then reads commands from standard input, one a line, runs the frames on the Unity stand-in and
// prints the screen after each.
//   <Key> [N]          hold a key (Space, LeftArrow, Return, Escape, JoystickButton0...) N frames
//   wait N             run N frames
//   click <object>     click the object of that name (OnMouseDown)
//   type <text>        type text into the text field on screen
//   touch <x> <y> [N]  touch screen pixel (x, y) of 800 x 600 for N frames
//   gamepad on|off     connect or pull out a gamepad
//   quit               quit; the end of input quits too
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Setup(null);
        if (args.Length > 1 && args[1] == "gamepad") Host.Gamepad(true);
        Host.LoadFirst(args.Length > 0 ? args[0] : "mainMenu");
        Host.Frame();
        Console.Write(Host.Picture());
        string line;
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            int n = w.Length > 1 && int.TryParse(w[w.Length - 1], out int count) ? count : 1;
            if (w[0] == "quit") break;
            else if (w[0] == "wait") Host.Frames(n);
            else if (w[0] == "click" && w.Length > 1) { if (!Host.Click(w[1])) Console.WriteLine("no object named " + w[1]); }
            else if (w[0] == "type") Host.Type(line.Trim().Substring(4).Trim());
            else if (w[0] == "touch" && w.Length > 2) Host.Touch(float.Parse(w[1]), float.Parse(w[2]), w.Length > 3 ? n : 1);
            else if (w[0] == "gamepad" && w.Length > 1) Host.Gamepad(w[1] == "on");
            else if (Enum.TryParse(w[0], true, out KeyCode key)) Host.Key(key, n);
            else { Console.WriteLine("unknown command: " + line); continue; }
            // one frame more, so that a window opened by the command has started before it is shown
            if (w[0] != "wait" && w[0] != "gamepad" && !Host.quitRequested) Host.Frame();
            Console.Write(Host.Picture());
        }
        Host.Quit();
    }
}
