// The start: builds the scene, then plays the game from typed commands, one a line: tap NAME taps a
// scene object, tap I J the tile in column I, row J, wait S plays S seconds. The screen is printed
// after each. Prefs are kept in prefs.txt, so that the next run goes on from there.
using System.Globalization;

var scene = new Scene("prefs.txt");
Console.Write(scene.Screen());
for (string line; (line = Console.ReadLine()) != null;)
{
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		scene.Wait(seconds);
	else if (words.Length == 3 && words[0] == "tap" && int.TryParse(words[1], out int i) && int.TryParse(words[2], out int j) && i is >= 0 and < 5 && j is >= 0 and < 5)
	{
		if (!scene.Tap(i, j)) Console.WriteLine($"no tile to tap at {i} {j}");
	}
	else if (words.Length == 2 && words[0] == "tap")
	{
		if (!scene.Tap(words[1])) Console.WriteLine($"nothing to tap: {words[1]}");
	}
	else
	{
		if (words.Length > 0) Console.WriteLine("commands: tap NAME, tap I J, wait S");
		continue;
	}
	Console.Write(scene.Screen());
}
