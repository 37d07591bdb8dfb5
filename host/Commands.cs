using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The host's commands: screen, tap NAME [N], press X Y, move X Y, release, scroll DELTA, type TEXT, back, background,
// wait SECONDS, quit. A press while the pointer is down puts a second finger down (a pinch); move then moves that finger.
public class Commands
{
	Vector2 _pointer;
	bool _pointerDown;
	bool _secondDown;

	// False when the host should stop.
	public bool Run(string line)
	{
		var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		Console.WriteLine("> " + line.Trim());
		switch (words[0])
		{
			case "quit":
				return false;
			case "wait":
				Player.Run(Number(words, 1, 1f));
				return true;
			case "screen":
				Screen();
				return true;
			case "tap":
				// NAME may hold spaces; a last word that is a whole number picks the Nth object of that name.
				int index = words.Length > 2 && int.TryParse(words[words.Length - 1], out int n) ? n : 0;
				Tap(string.Join(" ", words.Skip(1).Take(words.Length - 1 - (index > 0 ? 1 : 0))), Math.Max(index, 1));
				break;
			case "press":
				_secondDown = _pointerDown;
				if (_secondDown)
				{
					Player.SetSecondPointer(Number(words, 1, 0f), Number(words, 2, 0f), true);
					break;
				}
				_pointer = new Vector2(Number(words, 1, 0f), Number(words, 2, 0f));
				_pointerDown = true;
				Player.SetPointer(_pointer.x, _pointer.y, true);
				break;
			case "move":
				if (_secondDown)
				{
					Player.SetSecondPointer(Number(words, 1, 0f), Number(words, 2, 0f), true);
					break;
				}
				_pointer = new Vector2(Number(words, 1, 0f), Number(words, 2, 0f));
				Player.SetPointer(_pointer.x, _pointer.y, _pointerDown);
				break;
			case "release":
				_pointerDown = _secondDown = false;
				Player.SetSecondPointer(0f, 0f, false);
				Player.SetPointer(_pointer.x, _pointer.y, false);
				break;
			case "scroll":
				Player.Scroll(Number(words, 1, 0f));
				break;
			case "type":
				// The text, then Enter.
				Player.TypeText(line.Trim().Substring(4).Trim() + "\n");
				break;
			case "back":
				Player.PressKey(KeyCode.Escape);
				break;
			case "background":
				// The app goes to the background and comes back.
				Player.Pause(true);
				Player.Pause(false);
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				return true;
		}
		Player.Frame();
		return true;
	}

	static float Number(string[] words, int index, float fallback)
	{
		return words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : fallback;
	}

	static IEnumerable<GameObject> ActiveObjects()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>();
	}

	static void Tap(string name, int index)
	{
		var target = ActiveObjects().Where(go => go.name == name).Skip(index - 1).FirstOrDefault();
		// A named object whose button is a child of it (a map node, say) takes the tap through that button.
		if (target != null && ExecuteEvents.GetEventHandler<IPointerClickHandler>(target) == null)
			target = target.GetComponentsInChildren<IPointerClickHandler>().Select(handler => ((Component)handler).gameObject).FirstOrDefault() ?? target;
		if (target == null)
			Console.WriteLine("tap: no active object named " + name + (index > 1 ? " #" + index : ""));
		else if (!EventSystem.Click(target))
			Console.WriteLine("tap: " + name + " did not take the tap");
	}

	// Each active object that shows text, takes taps or draws a sprite: its name, screen position and text, or the name of
	// the sprite it draws.
	static void Screen()
	{
		foreach (var go in ActiveObjects())
		{
			string text = go.GetComponent<TMP_Text>()?.text ?? go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>()?.text;
			bool taps = go.GetComponent<IPointerClickHandler>() != null || go.GetComponent<IPointerDownHandler>() != null;
			var image = go.GetComponent<Image>();
			var sprite = go.GetComponent<SpriteRenderer>();
			Sprite drawn = image != null && image.enabled && image.sprite != null ? image.sprite
				: sprite != null && sprite.enabled && sprite.sprite != null ? sprite.sprite : null;
			if (text == null && !taps && drawn == null)
				continue;
			Vector2 position = EventSystem.ScreenPosition(go);
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0}, {2:0}){3}{4}", go.name, position.x, position.y,
				taps ? " [tap]" : "", text != null ? " \"" + text.Replace("\n", "\\n") + "\"" : drawn != null ? " <" + drawn.name + ">" : ""));
		}
	}
}
