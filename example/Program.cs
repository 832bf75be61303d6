/*
 * Reads commands from standard input, one per line, and turns each into GUIManager button calls
 * and engine frames, then prints the game's state with Show. A button press only changes flags and
 * screens. The frames that follow let each script's Update act on it, so every accepted command
 * ends with one more frame.
 */
using System;
using System.Linq;
using UnityEngine;

GameScene.Load();
GUIManager gui = GUIManager.instance;
Show();
string line;
// Ends at end of input, or at a line that is exactly quit once trimmed.
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    double number = 0;
    // A number counts only as the second of exactly two words, and only when it is not negative.
    // For example, left 2.9 holds for 2 frames, because the int cast below drops the fraction, and
    // left 0 presses and releases with no frame between.
    bool hasNumber = words.Length == 2 && double.TryParse(words[1], out number) && number >= 0;
    try
    {
        switch (words.FirstOrDefault())
        {
            case "play": gui.Button_Play_HomeScreen(); break;
            case "pause": gui.Display_PauseScreen(); break;
            case "home": gui.Display_HomeScreen(); break;
            case "restart": gui.Restart(); break;
            case "left" when hasNumber:
                gui.Button_Left_Down();
                Engine.RunFrames((int)number);
                gui.Button_Left_Up();
                break;
            case "right" when hasNumber:
                gui.Button_Right_Down();
                Engine.RunFrames((int)number);
                gui.Button_Right_Up();
                break;
            // Seconds become frames at the engine's rate, so wait 1.5 runs 90 frames.
            case "wait" when hasNumber: Engine.RunFrames((int)(number * Engine.framesPerSecond)); break;
            case "land":
                GameScene.Land();
                // Prints the trampoline's State while the landing has it raised, before the
                // animation event sent next puts it back.
                Console.WriteLine("trampoline State " + GameScene.trampoline.GetComponent<Animator>().GetInteger("State"));
                GameScene.trampoline.SendMessage("EventTrampoline");
                break;
            // Reached by these three words when they have no usable number. The continue skips
            // both the extra frame and Show, so nothing changes or prints beyond the message.
            case "left": case "right": case "wait": Console.WriteLine("'" + line.Trim() + "' needs a number"); continue;
            default: Console.WriteLine("unknown command: " + line.Trim()); continue;
        }
        Engine.RunFrames(1);
    }
    catch (Exception e)
    {
        // Unity logs an exception thrown by a button's handler and the game goes on.
        Console.WriteLine(e.GetBaseException().Message);
    }
    Show();
}

void Show()
{
    GameObject player = gui.player;
    string screens = string.Join(", ", new[] { gui.UIHomeScreen, gui.UIGameplay, gui.UIPauseScreen, gui.UILevelFailed }.Where(s => s.activeSelf).Select(s => s.name));
    Console.WriteLine("state " + GameManager.instance.gameState + "; shown: " + screens + "; player " + (player.activeSelf ? "shown" : "hidden")
        + ", angle " + player.transform.eulerAngles.z + ", State " + player.GetComponent<Animator>().GetInteger("State"));
    Console.WriteLine("gameplay: score " + gui.text_Score_Gameplay.text + ", front flips " + gui.text_FrontFlip_Gameplay.text + ", back flips " + gui.text_BackFlip_Gameplay.text
        + "; left/right hints " + (gui.text_Left_Gameplay.gameObject.activeSelf ? "shown" : "hidden") + "/" + (gui.text_Right_Gameplay.gameObject.activeSelf ? "shown" : "hidden"));
    Console.WriteLine("level failed: score " + gui.text_Score_LevelFailed.text + ", front flips " + gui.text_FrontFlip_LevelFailed.text + ", back flips " + gui.text_BackFlip_LevelFailed.text
        + "; trampoline State " + GameScene.trampoline.GetComponent<Animator>().GetInteger("State") + "; best score " + gui.highest_Score);
}
