/*
 * Runs a console front end over Scene. It takes the AR-slot weapon from the first argument, builds
 * the scene, steps one frame and prints its state, then reads standard input until it ends. Each
 * non-blank line is echoed and handed to Run, which matches it to one Scene call that steps one or
 * more frames. Print then reads the result back out of the scene's objects, by name and by field.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Plays the scene from typed commands, one a line, and prints what the screen shows after each.
string weapon = args.FirstOrDefault() ?? "shotgun";
// Any other first argument ends the run with exit code 1 before a scene exists.
if (!new[] { "shotgun", "ar", "projectile" }.Contains(weapon))
{
    Console.Error.WriteLine("usage: dotnet run --project example [-- shotgun|ar|projectile]");
    return 1;
}
// The invariant culture makes "wait 0.5" parse the same on every machine, and makes printed
// numbers use a dot.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var scene = new Scene(weapon);
// One empty frame lets the behaviours get OnEnable and Start before the first state is printed.
scene.Frame();
Print();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    Console.WriteLine("> " + line.Trim());
    // A line that matches no form steps no frame and prints no state.
    if (!Run(words))
    {
        Console.WriteLine($"unknown command: {line.Trim()} (commands: 1 2 q e f r p esc, click, hold S, wait S, pickup, touch, pick A B, ok)");
        continue;
    }
    Print();
}
return 0;

bool Run(string[] words)
{
    string command = words[0];
    float seconds = 0;
    int a = 0, b = 0;
    // A key name is accepted only alone; "q x" falls through to the unknown-command branch.
    if (words.Length == 1 && Scene.Keys.ContainsKey(command))
    {
        scene.Key(command);
    }
    else if (words.Length == 1 && command == "click")
    {
        scene.Click();
    }
    else if (words.Length == 2 && command == "hold" && float.TryParse(words[1], out seconds) && seconds >= 0)
    {
        scene.Hold(seconds);
    }
    else if (words.Length == 2 && command == "wait" && float.TryParse(words[1], out seconds) && seconds >= 0)
    {
        scene.Wait(seconds);
    }
    else if (words.Length == 1 && command == "pickup")
    {
        scene.Pickup();
    }
    else if (words.Length == 1 && command == "touch")
    {
        scene.Touch();
    }
    else if (words.Length == 3 && command == "pick" && int.TryParse(words[1], out a) && int.TryParse(words[2], out b))
    {
        scene.dropdownWithoutPlaceholder.value = a;
        scene.dropdownWithPlaceholder.value = b;
        scene.Frame();
    }
    else if (words.Length == 1 && command == "ok")
    {
        scene.sample.OnButtonClick();
        scene.Frame();
    }
    else
    {
        return false;
    }
    return true;
}

void Print()
{
    string hearts = string.Join(" ", Enumerable.Range(1, 7).Select(Scene.Heart));
    Console.WriteLine($"  health {scene.health.CurrentHealth} hearts [{hearts}]{(scene.health.isDead ? " dead" : "")}, blind {(scene.startStim.blindsystem.activeSelf ? "shown" : "hidden")}");
    string weaponName = scene.weapons.Pistol.activeSelf ? "Pistol" : scene.weapons.AR.activeSelf ? "AR" : "none";
    // Lists only the ammo images whose own object is active.
    string images = string.Join(" ", new[] { "PistolAmmoImage", "PistolBackupAmmoImage", "ARAmmoImage", "ARBackupAmmoImage" }.Where(n => Scene.Find(n).activeSelf));
    Console.WriteLine($"  weapon {weaponName}, ammo {Scene.Find("AmmoText").GetComponent<TMPro.TMP_Text>().text} / {Scene.Find("BackupAmmoText").GetComponent<TMPro.TMP_Text>().text}, images: {images}");
    string boxes = string.Join(" ", Enumerable.Range(1, 3).Where(i => Scene.Find($"SelectorBox{i}").activeSelf));
    Console.WriteLine($"  stim box {boxes}, time scale {Time.timeScale}, paused {scene.menu.Paused}, score {scene.menu.GetComponent<Score>().scoreValue}");
    foreach (EnemyHealth enemy in Scene.Enemies)
    {
        State state = enemy.GetComponent<StateManager>().currentState;
        Console.WriteLine($"  enemy health {enemy.health} z {enemy.transform.position.z:F2} state {(state != null ? state.GetType().Name : "none")}");
    }
    // Count sees only active objects, so this counts the live projectile and shell copies.
    Console.WriteLine($"  projectiles {Scene.Count("Projectile")}, shells {Scene.Count("Shell")}, sample text: {scene.sampleText.text?.Replace("\n", " | ") ?? "(empty)"}");
}
