// The start: level 1 played from typed lines, one frame a tap or key; after each line, what the screen showed and what happened.
using System;
using System.Linq;
using UnityEngine;

Level.Start();
Console.WriteLine("Level 1 (screen " + Screen.width + "x" + Screen.height + "). Type: tap X Y, key Escape, or wait S.");
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim() == "") continue;
    try
    {
        // Words that Play does not know become a FormatException, so they share the message with
        // bad numbers and missing words; exceptions of other kinds propagate.
        if (!Level.Play(line)) throw new FormatException();
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
    {
        Console.WriteLine("unknown input: " + line + " (use tap X Y, key Escape or wait S)");
        continue;
    }
    Console.WriteLine("time " + Time.time.ToString("0.00") + " s" + (Camera.main ? ", field of view " + Camera.main.fieldOfView : ""));
    Console.WriteLine("screen:");
    GUI.shown.ForEach(shown => Console.WriteLine("  " + shown));
    Console.WriteLine("happened:");
    // Identical log lines are merged with a count, in order of first appearance: thirty identical
    // lines print once with (x30).
    foreach (var same in Engine.log.GroupBy(entry => entry))
        Console.WriteLine("  " + same.Key + (same.Count() > 1 ? " (x" + same.Count() + ")" : ""));
    // Cleared so each report holds only what the last line caused.
    Engine.log.Clear();
    if (Application.loadedLevel == 0)
    {
        Console.WriteLine("Level 0 is the game's main menu, which is not part of this project: the example ends here.");
        break;
    }
}
