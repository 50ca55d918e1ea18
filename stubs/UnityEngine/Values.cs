// Stand-in for the game engine, which these machines do not have: no part of the game, only the
// values and services that the game's scripts and the player call.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0, 0);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	/// <summary>
	/// Transforms have no rotation here, so a rotation carries no angles.
	/// </summary>
	public struct Quaternion
	{
		public static Quaternion Euler(Vector3 euler) => new Quaternion();
	}

	public struct Rect
	{
		public Vector2 size;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// A whole number from min up to, not including, max.
		/// </summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>Scaled seconds since the launch.</summary>
		public static float time;
		public static float deltaTime => PlayerLoop.frameTime * timeScale;
	}

	/// <summary>
	/// The log goes to standard error, like a player's log.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.Error.WriteLine(message);
		}
	}

	/// <summary>
	/// Kept in PlayerPrefs.txt in the working folder, "key=value" a line, so that progress lasts from
	/// one run to the next, as on a device. An unset key reads as 0 or "".
	/// </summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static string GetString(string key) => Prefs.TryGetValue(key, out string value) ? value : "";

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		static void Save()
		{
			File.WriteAllLines(file, Prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>The key that goes up in this frame: the player sets it, the frame's end clears it.</summary>
		public static KeyCode? keyUp;

		public static bool GetKeyUp(KeyCode key) => keyUp == key;
	}

	public enum RuntimePlatform { LinuxPlayer, OSXPlayer, WindowsPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform => System.OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
			: System.OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

		/// <summary>
		/// Sends OnApplicationQuit to every behaviour and ends the run: no frame runs after it.
		/// </summary>
		public static void Quit()
		{
			PlayerLoop.Quit();
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>
	/// There is no device here: a vibration writes to the log.
	/// </summary>
	public static class Handheld
	{
		public static void Vibrate()
		{
			Debug.Log("Vibrate");
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class SpaceAttribute : System.Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}

	public class ExecuteInEditModeAttribute : System.Attribute
	{
	}

	/// <summary>
	/// This is no Android device: the Android classes are here only so that BoxScript builds.
	/// </summary>
	public class AndroidJavaObject
	{
		public T Call<T>(string methodName, params object[] args) => throw new System.PlatformNotSupportedException();
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) => throw new System.PlatformNotSupportedException();

		public T GetStatic<T>(string fieldName) => throw new System.PlatformNotSupportedException();
	}
}
