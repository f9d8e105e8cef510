// The start: does Unity's part for the game's scripts, no more. It builds the loaded scene as the editor's scene
// holds it, calls OnEnable and Start, then reads one typed line a frame: `NAME [ARG]` clicks the button wired to
// the public method NAME, `key Escape` releases Escape in the next frame. Update runs once after each line.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// Billing answers unpaid here, so what grants a purchase is never a button.
string[] purchaseCallbacks = { "onSuccess", "unlockAll" };
var scripts = new List<MonoBehaviour>();
string built = null;
SceneManager.LoadScene("MainMenu");
while (!Application.hasQuit)
{
	if (SceneManager.GetActiveScene().name != built)
	{
		built = SceneManager.GetActiveScene().name;
		scripts = Scenes.Open(built);
	}
	var words = Console.ReadLine()?.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
	if (words == null)
		break;
	if (words.Length == 2 && words[0] == "key")
		Input.released = Enum.TryParse<KeyCode>(words[1], out var key) ? key : KeyCode.None;
	else if (words.Length > 0)
		Click(words[0], words.Length > 1 ? words[1] : null);
	Scenes.Send(scripts, "Update");
	Input.released = KeyCode.None;
}

void Click(string name, string arg)
{
	var button = scripts.SelectMany(s => s.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
			.Select(method => (script: s, method)))
		.FirstOrDefault(b => b.method.Name == name && !purchaseCallbacks.Contains(name)
			&& b.method.GetParameters().Length == (arg == null ? 0 : 1));
	if (button.method == null)
	{
		Console.WriteLine("no button " + name);
		return;
	}
	var parameter = button.method.GetParameters().FirstOrDefault()?.ParameterType;
	try
	{
		button.method.Invoke(button.script, parameter == null ? null : new[] { Convert.ChangeType(arg, parameter) });
	}
	catch (FormatException)
	{
		Console.WriteLine($"{name} takes a {parameter.Name}, not {arg}");
	}
}
