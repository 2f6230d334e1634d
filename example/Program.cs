/*
 * Runs the game from a text console. Main picks a save folder, Boot resets the host, registers a
 * builder for each scene name and loads the home scene, and then each input line goes through
 * Execute until quit or the end of input. Tap, click and the escape key act on the live scene and
 * then let ReactionTime of game time pass, while wait lets a chosen time pass and show prints the
 * screen. Show and Click walk the same ordered list from ActiveObjects and share Clickable and
 * Interactable, so the button names Show prints are the ones Click looks for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxroMex.Core;
using IxroMex.Graphics;
using IxroMex.UI;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The host's part of the game, which the engine does on a device: it creates the kept GameManager, builds the
    /// scenes the code loads by name, runs frames and passes the player's taps and clicks on.
    /// </summary>
    public static class Program
    {
        /// <summary>Game time that passes after each command, so the game reacts to it.</summary>
        const float ReactionTime = 1.5f;

        /// <summary>
        /// Printed for an unknown command or wrong arguments; such a line changes nothing, lets no
        /// game time pass, and the loop goes on.
        /// </summary>
        const string Usage = "commands: tap ROW COL | click NAME | key escape | wait SECONDS | show | quit";

        public static void Main(string[] args)
        {
            // The save folder is the first argument, else the IXROMEX_DATA variable, else a save
            // folder under the working directory; an empty variable counts as unset.
            string dataPath = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("IXROMEX_DATA");
            if (string.IsNullOrEmpty(dataPath))
            {
                dataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
            }
            // Created before Boot points Application.persistentDataPath at it; CreateDirectory
            // does nothing when the folder already exists.
            Directory.CreateDirectory(dataPath);
            Boot(dataPath);
            GameData.Server();

            string line;
            bool running = true;
            int errors = 0;
            // Stops when Execute returns false or input ends; errors are echoed after each
            // command, so they follow that command's output.
            while (running && (line = Console.ReadLine()) != null)
            {
                running = Execute(line, Console.Out);
                errors = PrintErrors(errors);
            }
            // Still running here means input ran out without quit, so the final screen is printed
            // once.
            if (running)
            {
                Show(Console.Out);
            }
            // The app closes: the scripts hear it, and the engine writes PlayerPrefs on the way out.
            Application.Quit();
            // Errors raised while the app quits are echoed as well, before the prefs are saved.
            PrintErrors(errors);
            PlayerPrefs.Save();
        }

        /// <summary>The engine's console: a line for each script error after the first `printed` ones; returns how many are printed now.</summary>
        static int PrintErrors(int printed)
        {
            // Starts at the caller's count: with 2 printed and 3 recorded, only the third is
            // written and 3 is returned.
            for (; printed < Host.Exceptions.Count; printed++)
            {
                Console.WriteLine(Host.Exceptions[printed].GetType().Name + ": " + Host.Exceptions[printed].Message);
            }
            return printed;
        }

        public static void Boot(string dataPath)
        {
            // Boot is public and can run again; Host.Reset comes before any scene is registered or
            // loaded.
            Host.Reset();
            // Set before the managers and the first scene are built, so code run while building
            // them already sees the save folder.
            Application.persistentDataPath = dataPath;
            // These names must match the strings the scenes load, such as "ClubScene" and
            // "PlayScene" in SceneTransition.scene.
            Host.RegisterScene("HomeScene", Scenes.Home);
            Host.RegisterScene("PlayScene", Scenes.Play);
            Host.RegisterScene("MapScene", Scenes.Map);
            Host.RegisterScene("ClubScene", Scenes.Club);
            Host.RegisterScene("ShopScene", Scenes.Shop);
            Host.RegisterScene("CentralScene", Scenes.Central);
            Host.RegisterScene("PhotoBoothScene", Scenes.PhotoBooth);
            Scenes.Managers();
            SceneManager.LoadScene("HomeScene");
            // One frame runs before the first command is read.
            Host.Frame();
        }

        /// <summary>Runs one command line; false once the player quits.</summary>
        public static bool Execute(string line, TextWriter output)
        {
            // A null separator array splits on any whitespace and drops empty entries, so "  tap 2
            // 3 " gives tap, 2, 3; a blank line does nothing.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            float seconds;
            int row, col;
            switch (words[0])
            {
                case "tap":
                    // Exactly two integer arguments are needed: "tap 2" or "tap a 3" prints the
                    // usage, and Tap checks the range against the board.
                    if (words.Length != 3 || !int.TryParse(words[1], out row) || !int.TryParse(words[2], out col))
                    {
                        output.WriteLine(Usage);
                        return true;
                    }
                    Tap(row, col, output);
                    break;
                case "click":
                    if (words.Length < 2)
                    {
                        output.WriteLine(Usage);
                        return true;
                    }
                    // The name is the rest of the raw line, not words[1], so inner spaces survive:
                    // "  click  Play Now " trims to "click  Play Now", loses the five letters of
                    // click and trims again to "Play Now".
                    Click(line.Trim().Substring(5).Trim(), output);
                    break;
                case "key":
                    if (words.Length != 2 || words[1] != "escape")
                    {
                        output.WriteLine(Usage);
                        return true;
                    }
                    // Escape is the only key; its press gets one Host.Frame before the usual
                    // ReactionTime.
                    Host.PressKey(KeyCode.Escape);
                    Host.Frame();
                    break;
                case "wait":
                    // Invariant culture, so "0.5" is half a second under any locale; wait returns
                    // on its own and adds no ReactionTime.
                    if (words.Length != 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float,
                        System.Globalization.CultureInfo.InvariantCulture, out seconds))
                    {
                        output.WriteLine(Usage);
                        return true;
                    }
                    Host.Run(seconds);
                    return !Host.QuitRequested;
                case "show":
                    Show(output);
                    return true;
                case "quit":
                    return false;
                default:
                    output.WriteLine(Usage);
                    return true;
            }
            // Reached after every tap, click or key command, even one where Tap or Click only
            // printed a message.
            Host.Run(ReactionTime);
            // False once Host.QuitRequested is set, which ends Main's loop just as quit does.
            return !Host.QuitRequested;
        }

        /// <summary>A finger on the tile: its view's tap gesture fires. An open popup covers the board.</summary>
        static void Tap(int row, int col, TextWriter output)
        {
            // No GamePlayManager, or one without a game, means there is no board on screen.
            GamePlayManager manager = Object.FindObjectOfType<GamePlayManager>();
            if (manager == null || manager.game == null)
            {
                output.WriteLine("no board to tap");
                return;
            }
            Board board = manager.game.board;
            if (row < 0 || col < 0 || row >= board.Rows || col >= board.Columns)
            {
                output.WriteLine("no tile at " + row + " " + col);
                return;
            }
            if (Object.FindObjectOfType<Popup>() != null)
            {
                output.WriteLine("a popup covers the board");
                return;
            }
            // The board's tile is the key into tileBehaviours, which gives its view; the view's
            // TapGesture fires through Host.Guard, as click actions do.
            TileBehaviour view = manager.boardBehaviour.tileBehaviours[board[row, col]];
            Host.Guard(() => view.GetComponent<TapGesture>().Tap());
        }

        /// <summary>
        /// Clicks the active object of that name: its button, its toggle, or a press on it (a map spot); else the one
        /// whose caption reads so (rows of a list share their names). While popups are open a finger reaches only the
        /// newest one.
        /// </summary>
        static void Click(string name, TextWriter output)
        {
            GameObject target = null;
            GameObject captioned = null;
            Popup top = null;
            foreach (GameObject go in ActiveObjects())
            {
                // Objects come parents first, so meeting a popup drops every match found so far:
                // only matches inside the last popup met remain, and with no popup the whole
                // screen counts.
                if (go.GetComponent<Popup>() != null)
                {
                    top = go.GetComponent<Popup>();
                    target = null;
                    captioned = null;
                }
                // IsChildOf is also true for the popup itself, so a clickable popup root can be
                // hit.
                if (!Clickable(go) || (top != null && !go.transform.IsChildOf(top.transform)))
                {
                    continue;
                }
                // Later matches replace earlier ones, for names and captions alike.
                if (go.name == name)
                {
                    target = go;
                }
                else if (go.GetComponentInChildren<Text>() != null && go.GetComponentInChildren<Text>().text == name)
                {
                    captioned = go;
                }
            }
            // A name match beats a caption match: if a button Buy is captioned Beagle, "click Buy"
            // and "click Beagle" both press it, but another object named Beagle would take the
            // second.
            target = target ?? captioned;
            if (target == null)
            {
                output.WriteLine("nothing to click named " + name);
                return;
            }
            if (!Interactable(target))
            {
                output.WriteLine(name + " is disabled");
                return;
            }
            Button button = target.GetComponent<Button>();
            Toggle toggle = target.GetComponent<Toggle>();
            // Clickable guarantees one of the three components, so the last branch finds a
            // PressGesture; a button is tried before a toggle.
            if (button != null)
            {
                Host.Guard(() => button.onClick.Invoke());
            }
            else if (toggle != null)
            {
                // Flips the toggle through isOn, as a finger would, rather than calling its
                // listeners.
                Host.Guard(() => toggle.isOn = !toggle.isOn);
            }
            else
            {
                Host.Guard(() => target.GetComponent<PressGesture>().Press());
            }
        }

        /// <summary>
        /// The scene, the board (a selected tile's items in brackets), the open popups with their texts and buttons, then
        /// the rest of the screen.
        /// </summary>
        public static void Show(TextWriter output)
        {
            output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
            GamePlayManager manager = Object.FindObjectOfType<GamePlayManager>();
            if (manager != null && manager.game != null)
            {
                Board board = manager.game.board;
                // PrintBoard's text comes first, then a line per row: "-" for a tile without
                // items, else its items from Item joined by "+", in parentheses when the tile is
                // in SelectedTiles, as in "row 1: - G_N (G_N+G_N)".
                output.Write(board.PrintBoard());
                for (int row = 0; row < board.Rows; row++)
                {
                    var items = new List<string>();
                    for (int col = 0; col < board.Columns; col++)
                    {
                        List<IItemAttachable> onTile = board[row, col].GetItems<IItemAttachable>();
                        string tile = onTile.Count == 0 ? "-" : string.Join("+", onTile.ConvertAll(Item));
                        items.Add(Array.IndexOf(manager.game.SelectedTiles, board[row, col]) < 0 ? tile : "(" + tile + ")");
                    }
                    output.WriteLine("row " + row + ": " + string.Join(" ", items));
                }
            }
            var screenTexts = new List<string>();
            var screenButtons = new List<string>();
            // Each popup prints as its own block, and everything outside popups goes into the two
            // screen lines at the end.
            foreach (GameObject go in ActiveObjects())
            {
                Popup popup = go.GetComponent<Popup>();
                if (popup != null)
                {
                    var texts = new List<string>();
                    var buttons = new List<string>();
                    // Includes the popup object itself and its active descendants, parents before
                    // children.
                    foreach (Transform part in go.GetComponentsInChildren<Transform>())
                    {
                        Describe(part.gameObject, texts, buttons);
                    }
                    output.WriteLine("popup " + popup.GetType().Name + ": " + string.Join(" | ", texts));
                    output.WriteLine("  buttons: " + string.Join(", ", buttons));
                }
                else if (go.GetComponentInParent<Popup>() == null)
                {
                    Describe(go, screenTexts, screenButtons);
                }
            }
            output.WriteLine("texts: " + string.Join(" | ", screenTexts));
            output.WriteLine("buttons: " + string.Join(", ", screenButtons));
        }

        static string Item(IItemAttachable item)
        {
            return item.GetItemGroup() + "_" + item.GetItemNumber();
        }

        /// <summary>Notes the object's text unless switched off (captions go with their button) and the object as a button.</summary>
        static void Describe(GameObject go, List<string> texts, List<string> buttons)
        {
            Text text = go.GetComponent<Text>();
            // Empty and disabled texts are left out, and texts under a clickable object go into
            // that object's label instead.
            if (text != null && text.enabled && text.text.Length > 0 && !IsCaption(go))
            {
                // Newlines become spaces, so each block stays one output line.
                texts.Add(text.text.Replace("\n", " "));
            }
            InputField field = go.GetComponent<InputField>();
            if (field != null)
            {
                // An input field prints its name and current text, such as DogName [Rex].
                texts.Add(go.name + " [" + field.text + "]");
            }
            SpritesHolder icon = go.GetComponent<SpritesHolder>();
            if (icon != null && !string.IsNullOrEmpty(icon.spriteName))
            {
                texts.Add("<" + icon.spriteName + ">");
            }
            if (!Clickable(go))
            {
                return;
            }
            // The label is the name, plus the first child text when non-empty and different, plus
            // the toggle state: Buy "Beagle", Active "Rex" [on], with "(disabled)" when
            // Interactable fails.
            string label = go.name;
            Text caption = go.GetComponentInChildren<Text>();
            if (caption != null && caption.text.Length > 0 && caption.text != go.name)
            {
                label += " \"" + caption.text + "\"";
            }
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null)
            {
                label += toggle.isOn ? " [on]" : " [off]";
            }
            buttons.Add(Interactable(go) ? label : label + " (disabled)");
        }

        /// <summary>Whether the text belongs to a button or toggle (its own, or a parent's).</summary>
        static bool IsCaption(GameObject go)
        {
            // Walks from the object itself up to the root, so a text on a button and a text
            // anywhere under one both count.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (Clickable(t.gameObject))
                {
                    return true;
                }
            }
            return false;
        }

        static bool Clickable(GameObject go)
        {
            // The three kinds Click can press; Describe uses the same test for its buttons list.
            return go.GetComponent<Button>() != null || go.GetComponent<Toggle>() != null || go.GetComponent<PressGesture>() != null;
        }

        /// <summary>A switched-off button takes no click either.</summary>
        static bool Interactable(GameObject go)
        {
            Selectable selectable = go.GetComponent<Selectable>();
            // && binds tighter than ||: an object without a Selectable, such as a press-only map
            // spot, counts as interactable, and otherwise interactable and enabled must both hold.
            return selectable == null || selectable.interactable && selectable.enabled;
        }

        /// <summary>The active objects of the scene and of the kept roots, parents before children.</summary>
        static IEnumerable<GameObject> ActiveObjects()
        {
            // Kept roots come before the active scene's roots, so in Click a popup in the scene is
            // met after any popup under a kept root.
            var roots = new List<GameObject>(Host.KeptObjects);
            roots.AddRange(SceneManager.GetActiveScene().GetRootGameObjects());
            foreach (GameObject root in roots)
            {
                // Without includeInactive, GetComponentsInChildren returns only active objects,
                // each parent before its children; the sequence is produced lazily as the caller
                // iterates.
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                {
                    yield return t.gameObject;
                }
            }
        }
    }
}
