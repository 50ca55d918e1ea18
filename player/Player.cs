using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for scene 0. It lays the scene, runs its frames and takes one
/// command a line from standard input, each given to the scene in one frame; the end of input quits.
/// </summary>
public static class Player
{
	static void Main()
	{
		PlayerLoop.Launch(Scene0.Lay);
		string line;
		while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
		{
			// The engine logs what a script throws and plays on.
			try
			{
				Command(line, Console.Out);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
		}
		if (!PlayerLoop.quit)
		{
			Application.Quit();
		}
	}

	public static void Command(string line, TextWriter output)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "button":
				PlayerLoop.Frame(() => BoxScript.instance.OnMainBtnClick(int.Parse(words[1])));
				break;
			case "level":
				PlayerLoop.Frame(() => scene2.instance.OnLevelCount(int.Parse(words[1])));
				break;
			case "label":
				PlayerLoop.Frame(() => scene2.instance.OnLevelClickd(int.Parse(words[1])));
				break;
			case "next":
				PlayerLoop.Frame(scene2.instance.nextLevel);
				break;
			case "unlock":
				PlayerLoop.Frame(scene2.instance.on_lvl_unlock);
				break;
			case "sound":
				PlayerLoop.Frame(BoxScript.instance.OnSoundBtnClick);
				break;
			case "music":
				// A click flips the toggle, and its change event hands it to soundscript.
				soundscript music = All<soundscript>()[0];
				Toggle toggle = words[1] == "on" ? music.on_tog : music.off_tog;
				PlayerLoop.Frame(() =>
				{
					toggle.isOn = !toggle.isOn;
					music.OnBtnClicked(toggle);
				});
				break;
			case "tap":
				// A tap reaches the tunnel only while it is active and has a collider.
				GameObject tunnel = ColliderObject.instance.tunnel;
				PlayerLoop.Frame(() =>
				{
					if (tunnel.activeInHierarchy && tunnel.GetComponent<BoxCollider2D>() != null)
					{
						tunnel.SendMessage("OnMouseDown");
					}
				});
				break;
			case "escape":
				PlayerLoop.Frame(() => Input.keyUp = KeyCode.Escape);
				break;
			case "wait":
				PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				Show(output);
				break;
			case "quit":
				Application.Quit();
				break;
			case null:
				break;
			default:
				output.WriteLine("unknown command: " + line);
				break;
		}
	}

	/// <summary>
	/// Each component of type T on an active object of the scene, in scene order.
	/// </summary>
	public static T[] All<T>() where T : Component => PlayerLoop.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();

	/// <summary>
	/// The figures walking in the scene, white ones first.
	/// </summary>
	public static GameObject[] Figures() => GameObject.FindGameObjectsWithTag("WhitePlayer").Concat(GameObject.FindGameObjectsWithTag("BlackPlayer")).ToArray();

	/// <summary>
	/// The screen: the enabled canvases, topmost first, with what shows on them, the scenery, the
	/// figures, the volume and the background music.
	/// </summary>
	static void Show(TextWriter output)
	{
		foreach (Canvas canvas in All<Canvas>().Where(c => c.enabled).OrderByDescending(c => c.sortingOrder))
		{
			output.WriteLine("canvas " + canvas.name + " " + canvas.sortingOrder);
			ShowUnder(canvas.transform, "  ", output);
		}
		foreach (SpriteRenderer renderer in All<SpriteRenderer>().Where(r => r.enabled))
		{
			output.WriteLine("sprite " + renderer.name + ": " + renderer.sprite.name + ", order " + renderer.sortingOrder + " at " + At(renderer.transform.position));
		}
		foreach (GameObject figure in Figures())
		{
			output.WriteLine("figure " + figure.tag + " at " + At(figure.transform.position));
		}
		output.WriteLine("volume " + AudioListener.volume);
		output.WriteLine("music " + (All<soundscript>()[0].bg_sound.enabled ? "plays" : "off"));
	}

	static string At(Vector3 position) => At(new Vector2(position.x, position.y));

	static string At(Vector2 position) => position.x.ToString("0.00", CultureInfo.InvariantCulture) + ", " + position.y.ToString("0.00", CultureInfo.InvariantCulture);

	static void ShowUnder(Transform parent, string indent, TextWriter output)
	{
		foreach (GameObject child in PlayerLoop.objects.Where(o => o.transform.parent == parent && o.activeSelf))
		{
			Image image = child.GetComponent<Image>();
			Text text = child.GetComponent<Text>();
			Button button = child.GetComponent<Button>();
			Toggle toggle = child.GetComponent<Toggle>();
			if (image != null && !image.enabled)
			{
				continue;
			}
			output.WriteLine(indent + child.name
				+ (text != null && text.enabled ? " \"" + text.text + "\"" : "")
				+ (button != null && !button.interactable ? " (locked)" : "")
				+ (toggle != null ? (toggle.isOn ? " (on)" : " (off)") : "")
				+ (child.transform is RectTransform rect ? " anchors " + At(rect.anchorMin) + " to " + At(rect.anchorMax) : ""));
			ShowUnder(child.transform, indent + "  ", output);
		}
	}
}
