// The start: the host's part. It registers the two scenes, loads scene 0 and reads one action a line from
// standard input, runs one frame after each and prints what GUI.Label drew in that frame:
//   OBJECT MESSAGE [ARG]   send a message, as a button, slider, touch or collision would
//   set OBJECT FIELD VALUE set a public field as another script would
//   key K | touch ID X Y | frames N | show OBJECT
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	static void Main()
	{
		Engine.scenes = new Action[] { Scenes.Menu, Scenes.Level };
		SceneManager.LoadScene(0);
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int frames = 1;
			try
			{
				if (w.Length == 0)
					continue;
				else if (w[0] == "frames")
					frames = int.Parse(w[1]);
				else if (w[0] == "key")
					Engine.keysUp.Add(Enum.Parse<KeyCode>(w[1]));
				else if (w[0] == "touch")
				{
					UICamera.currentTouchID = int.Parse(w[1]);
					UICamera.currentTouch.pos = (Vector2)Parse(typeof(Vector2), w[2] + "," + w[3]);
				}
				else if (w[0] == "show")
					Show(Find(w[1]));
				else if (w[0] == "set")
					Set(Find(w[1]), w[2], w[3]);
				else
				{
					GameObject target = Find(w[0]);
					MethodInfo m = target.GetComponents<MonoBehaviour>().Select(c => c.GetType().GetMethod(w[1], Members)).FirstOrDefault(x => x != null);
					target.SendMessage(w[1], w.Length < 3 || m == null ? null : Parse(m.GetParameters()[0].ParameterType, w[2]));
				}
				for (int i = 0; i < frames; i++)
					Engine.Frame();
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
			Console.WriteLine("GUI: " + string.Join(" | ", Engine.labels));
		}
	}

	// Any object of the scene by name, active or not.
	static GameObject Find(string name)
	{
		GameObject o = Engine.objects.Find(x => x.name == name);
		if (o == null)
			throw new ArgumentException("no object " + name);
		return o;
	}

	// A number, true/false, an enum's name, X,Y, or an object's name for that object or its component.
	static object Parse(Type type, string text)
	{
		if (type == typeof(Vector2))
		{
			float[] xy = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			return new Vector2(xy[0], xy[1]);
		}
		if (type == typeof(GameObject))
			return Find(text);
		if (typeof(Component).IsAssignableFrom(type))
			return Find(text).GetComponent(type);
		return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static void Set(GameObject target, string member, string value)
	{
		foreach (Component c in target.GetComponents<Component>())
		{
			FieldInfo f = c.GetType().GetField(member);
			PropertyInfo p = c.GetType().GetProperty(member);
			if (f != null)
				f.SetValue(c, Parse(f.FieldType, value));
			else if (p != null)
				p.SetValue(c, Parse(p.PropertyType, value));
			else
				continue;
			return;
		}
		throw new ArgumentException(target.name + " has no field " + member);
	}

	static void Show(GameObject target)
	{
		Console.WriteLine(target.name + (target.activeSelf ? " active" : " inactive") + (target.activeInHierarchy ? "" : " (hidden)"));
		foreach (Component c in target.GetComponents<Component>())
		{
			Type t = c.GetType();
			var values = t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Select(f => f.Name + "=" + Text(f.GetValue(c)))
				.Concat(t.GetProperties().Where(p => p.DeclaringType != typeof(Component)).Select(p => p.Name + "=" + Text(p.GetValue(c))));
			Console.WriteLine("  " + t.Name + ": " + string.Join(", ", values.Where(v => !v.StartsWith("gameObject="))));
		}
	}

	static string Text(object value)
	{
		return value is IEnumerable && !(value is string) ? "[" + string.Join(", ", ((IEnumerable)value).Cast<object>()) + "]" : "" + value;
	}
}
