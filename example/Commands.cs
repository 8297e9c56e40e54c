// The start's typed commands: wait, click, hold, release, key, hover, set, overlay, look and quit.
// Clicks on UI go through the event system; clicks on in-world parts point the mouse at the part and
// press and release the Interact control, as a player would.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class Commands
{
    public const float FrameLength = 0.02f;
    private const string Pointer = "<Mouse>/position";
    private const string Interact = "<Mouse>/leftButton";

    private readonly TextWriter _output;

    public Commands(TextWriter output)
    {
        _output = output;
    }

    /// <summary>Registers the scenes, loads scene 0 and runs its first frame.</summary>
    public void Start()
    {
        Scenes.RegisterAll();
        UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.MainMenu);
        Frames(1);
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count && !Application.hasQuit; i++)
        {
            Engine.RunFrame(FrameLength);
        }
    }

    public void Wait(float seconds)
    {
        Frames(Math.Max(1, (int)Math.Ceiling(seconds / FrameLength - 1e-3)));
    }

    public void Execute(string line)
    {
        string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].StartsWith("#"))
        {
            return;
        }
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0].ToLowerInvariant())
        {
            case "wait":
                if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    Wait(seconds);
                    return;
                }
                _output.WriteLine("wait needs a number of seconds");
                break;
            case "click":
                Click(arg);
                break;
            case "hold":
                if (PointAt(arg))
                {
                    InputSystem.Set(Interact, true);
                }
                break;
            case "release":
                InputSystem.Set(Interact, false);
                break;
            case "key":
                if (!InputSystem.Set(arg, true))
                {
                    _output.WriteLine("Unknown control: " + arg);
                    break;
                }
                Frames(1);
                InputSystem.Set(arg, false);
                break;
            case "hover":
                Hover(arg);
                break;
            case "set":
                SetValue(arg);
                break;
            case "overlay":
                SteamOverlay.Toggle();
                break;
            case "look":
                Look(arg);
                break;
            case "quit":
                Application.Quit();
                return;
            default:
                _output.WriteLine("Unknown command: " + parts[0] + " (wait, click, hold, release, key, hover, set, overlay, look, quit)");
                break;
        }
        Frames(1);
    }

    /// <summary>The named object, an active one first.</summary>
    public GameObject Find(string name)
    {
        var matches = Engine.AllObjects().Where(o => o.name == name).ToList();
        GameObject found = matches.FirstOrDefault(o => o.activeInHierarchy) ?? matches.FirstOrDefault();
        if (found == null)
        {
            _output.WriteLine("No object named " + name);
        }
        return found;
    }

    private void Click(string name)
    {
        GameObject target = Find(name);
        if (target == null)
        {
            return;
        }
        if (target.GetComponent<IPointerClickHandler>() != null)
        {
            if (!target.activeInHierarchy)
            {
                _output.WriteLine(name + " is not shown");
            }
            else if (target.GetComponent<Selectable>() is Selectable selectable && !selectable.interactable)
            {
                _output.WriteLine(name + " is locked");
            }
            else if (EventSystem.current != null)
            {
                EventSystem.current.Click(target);
            }
            return;
        }
        if (PointAt(name))
        {
            InputSystem.Set(Interact, true);
            Frames(1);
            InputSystem.Set(Interact, false);
        }
    }

    /// <summary>Moves the mouse over an in-world part and runs a frame, so the cursor can follow.</summary>
    private bool PointAt(string name)
    {
        GameObject target = Find(name);
        if (target == null)
        {
            return false;
        }
        if (target.GetComponent<BoxCollider>() == null || Camera.main == null)
        {
            _output.WriteLine(name + " cannot be pointed at");
            return false;
        }
        Vector3 offset = target.transform.position - Camera.main.transform.position;
        InputSystem.Set(Pointer, new Vector2(offset.x, offset.y));
        Frames(1);
        return true;
    }

    private void Hover(string name)
    {
        GameObject target = Find(name);
        if (target == null)
        {
            return;
        }
        if (target.GetComponent<IPointerEnterHandler>() != null && EventSystem.current != null)
        {
            EventSystem.current.PointerEnter(target);
        }
        else
        {
            PointAt(name);
        }
    }

    private void SetValue(string arg)
    {
        string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject target = parts.Length == 2 ? Find(parts[0]) : null;
        if (target == null)
        {
            _output.WriteLine("set needs NAME VALUE");
            return;
        }
        if (target.GetComponent<Slider>() is Slider slider && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
        {
            slider.value = value;
        }
        else if (target.GetComponent<Toggle>() is Toggle toggle && bool.TryParse(parts[1], out bool isOn))
        {
            toggle.isOn = isOn;
        }
        else
        {
            _output.WriteLine(parts[0] + " takes no value " + parts[1]);
        }
    }

    /// <summary>Prints the object's active state and what it shows.</summary>
    public void Look(string name)
    {
        if (name == "Cursor")
        {
            _output.WriteLine("Cursor: " + (Cursor.current == null ? "none" : Cursor.current.name));
            return;
        }
        GameObject target = Find(name);
        if (target == null)
        {
            return;
        }
        _output.WriteLine(Describe(target));
    }

    public static string Describe(GameObject target)
    {
        string text = target.name + ": " + (target.activeInHierarchy ? "shown" : "hidden");
        if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == target)
        {
            text += " selected";
        }
        foreach (Component c in target.GetComponents<Component>())
        {
            switch (c)
            {
                case Text t:
                    text += " text=\"" + t.text + "\"";
                    break;
                case Image i:
                    text += " sprite=" + (i.sprite == null ? "none" : i.sprite.name);
                    break;
                case CanvasGroup g:
                    text += " alpha=" + g.alpha.ToString("0.00", CultureInfo.InvariantCulture);
                    break;
                case Button b:
                    text += b.interactable ? " interactable" : " locked";
                    break;
                case Slider s:
                    text += " value=" + s.value.ToString(CultureInfo.InvariantCulture);
                    break;
                case Toggle o:
                    text += " on=" + o.isOn;
                    break;
                case LED l:
                    text += " led=" + (l._ledState ? "lit" : "dark");
                    break;
                case JumperComponent j:
                    text += " jumper=" + (j._jumperState ? "whole" : "cut");
                    break;
                case Buzzer z:
                    text += " buzzer=" + (z._buzzerState ? "sounding" : "silent");
                    break;
                case SegmentManager m:
                    text += " segment=" + (m._segmentState ? "on" : "off");
                    break;
                case OutputPiece p:
                    text += " output=" + (p._outputState ? "high" : "low");
                    break;
                case LineRenderer r:
                    text += " points=" + r.positionCount + (r.positionCount > 0 ? " first=" + r.GetPosition(0) : "");
                    break;
                case Cinemachine.CinemachineVirtualCamera v:
                    text += " fov=" + v.m_Lens.FieldOfView.ToString("0.0", CultureInfo.InvariantCulture);
                    break;
            }
        }
        if (target.GetComponent<AudioSource>() != null)
        {
            text += " playing=" + string.Join(",", target.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name));
        }
        foreach (Transform child in target.transform)
        {
            // A switch's lever stands at -72 degrees when on and -107 when off.
            if (child.name == "Lever" && target.GetComponent<Switch_ON_OFF>() != null)
            {
                float angle = child.localRotation.eulerAngles.x;
                text += " switch=" + (angle == -72f ? "on" : "off") + " lever=" + angle.ToString(CultureInfo.InvariantCulture);
            }
            if (child.GetComponent<OutputPiece>() is OutputPiece output)
            {
                text += " " + child.name + "=" + (output._outputState ? "high" : "low");
            }
            if (child.GetComponent<LineRenderer>() != null)
            {
                text += " line=" + (child.gameObject.activeInHierarchy ? "shown" : "hidden");
            }
        }
        return text;
    }
}
