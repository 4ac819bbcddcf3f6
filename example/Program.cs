// The start of the game: the part the engine plays. It sets the save folder and the random seed,
// loads the first scene, then reads commands from standard input, one a line, and runs frames
// at a fixed step. What the game logs is printed as it happens.
//
//   wait SECONDS       run frames for that long
//   click PATH         click at the centre of the Button at PATH (e.g. Canvas/ShopView/Start)
//   down PATH / up PATH / enter PATH   pointer down, up or enter on the control at PATH
//   key KEY            press KEY for one frame (KeyCode names: Escape, J, P ...)
//   hold KEY / release KEY
//   screen             print the active objects with their texts, fill amounts, buttons and characters
//
// Options: --save DIR (the save folder; default: save/ beside the program), --seed N (default 1).
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

public static class Program
{
    const float Step = 1f / 60f;

    public static void Main(string[] args)
    {
        string save = Path.Combine(AppContext.BaseDirectory, "save");
        int seed = 1;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--save") save = args[i + 1];
            else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        }
        Application.persistentDataPath = Path.GetFullPath(save);
        UnityEngine.Random.InitState(seed);
        SceneManager.LoadScene("StartScene");
        Engine.RunFrame(Step);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            try
            {
                Run(command, argument);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + e);
            }
        }
    }

    static void Run(string command, string argument)
    {
        switch (command)
        {
            case "wait":
                int frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / Step);
                for (int i = 0; i < frames; i++)
                {
                    Engine.RunFrame(Step);
                }
                return;
            case "screen":
                foreach (GameObject root in Engine.RootObjects)
                {
                    Print(root, string.Empty);
                }
                return;
            case "click":
                GameObject target = Find(argument);
                Button button = target == null ? null : target.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine(target == null ? "no object " + argument : "no button at " + argument);
                }
                else if (!button.interactable)
                {
                    Console.WriteLine(argument + " is not interactable");
                }
                else if (!EventSystem.Click(target, out GameObject hit))
                {
                    Console.WriteLine(argument + " is covered by " + (hit == null ? "nothing" : hit.name));
                }
                break;
            case "down":
            case "up":
            case "enter":
                target = Find(argument);
                if (target == null)
                {
                    Console.WriteLine("no object " + argument);
                    return;
                }
                PointerEventData data = new PointerEventData(EventSystem.current) { position = target.transform.position };
                GameObject handler = command == "down" ? ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler)
                    : command == "up" ? ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerUpHandler)
                    : ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerEnterHandler);
                if (handler == null)
                {
                    Console.WriteLine("nothing at " + argument + " takes " + command);
                }
                break;
            case "key":
            case "hold":
            case "release":
                KeyCode key;
                if (!Enum.TryParse(argument, true, out key))
                {
                    Console.WriteLine("no key " + argument);
                    return;
                }
                Input.SetKey(key, command != "release");
                if (command == "key")
                {
                    Engine.RunFrame(Step);
                    Input.SetKey(key, false);
                }
                break;
            default:
                Console.WriteLine("unknown command " + command);
                return;
        }
        Engine.RunFrame(Step);
    }

    static GameObject Find(string path)
    {
        return path.Length == 0 ? null : GameObject.Find(path);
    }

    static void Print(GameObject obj, string indent)
    {
        if (!obj.activeSelf)
        {
            return;
        }
        StringBuilder line = new StringBuilder(indent + obj.name);
        Character character = obj.GetComponent<Character>();
        if (character != null)
        {
            Vector3 p = obj.transform.position;
            line.AppendFormat(CultureInfo.InvariantCulture, " [character {0} at ({1:0.00}, {2:0.00}) blood {3:0.#}/{4:0.#}]", character.CharacterId, p.x, p.y, character.Blood, character.MaxBlood);
            Console.WriteLine(line);
            return;
        }
        Text text = obj.GetComponent<Text>();
        if (text != null)
        {
            line.Append(" [text \"" + text.text + "\"]");
        }
        Image image = obj.GetComponent<Image>();
        if (image != null && image.fillAmount < 1)
        {
            line.AppendFormat(CultureInfo.InvariantCulture, " [fill {0:0.00}]", image.fillAmount);
        }
        Button button = obj.GetComponent<Button>();
        if (button != null)
        {
            line.Append(button.interactable ? " [button]" : " [button, not interactable]");
        }
        Console.WriteLine(line);
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Print(obj.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}
