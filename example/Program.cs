using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace BirdGame
{
    /// <summary>
    /// The start: runs the frames and reads the player's taps as typed commands, one a line.
    /// The prefs file is named by BIRDGAME_PREFS (playerprefs.txt by default).
    /// </summary>
    public static class Program
    {
        const string help = "Commands: <handler> [argument] (a shown button, e.g. NestPressed, Nest_BuyBird 0), bird N, level N, item N, " +
            "language English|Spanish, controls Right|Left, music on|off, sound on|off, key A|S, jump down|up, stick X Y, wait SECONDS, show, quit";

        public static void Main(string[] args)
        {
            Game.Boot(Environment.GetEnvironmentVariable("BIRDGAME_PREFS") ?? "playerprefs.txt");
            Console.WriteLine(help);
            string line;
            while (!Engine.quit && (line = Console.ReadLine()) != null)
            {
                Command(line);
            }
            if (!Engine.quit) { Command("quit"); }
        }

        /// <summary>
        /// One player action, then one frame.
        /// </summary>
        public static void Command(string line)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) { return; }
            string arg = words.Length > 1 ? words[1] : null;
            MainMenuHandler menu = MainMenuHandler.instance;
            switch (words[0])
            {
                case "show": Console.Write(Show()); return;
                case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return;
                case "quit": Application.Quit(); break;
                case "key": Input.pressed.Add(Enum.Parse<KeyCode>(arg)); break;
                case "jump": (arg == "down" ? CrossPlatformInputManager.down : CrossPlatformInputManager.up).Add("Jump"); break;
                case "stick":
                    Joystick joystick = Shown<Joystick>().FirstOrDefault();
                    if (joystick == null) { Console.WriteLine("No joystick on the screen"); return; }
                    float[] axes = arg.Split(' ').Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
                    joystick.m_HorizontalVirtualAxis.value = axes[0];
                    joystick.m_VerticalVirtualAxis.value = axes[1];
                    break;
                case "bird": Press(Entry<BirdListItem>(arg, b => b.birdID), "BirdPressed"); break;
                case "level": Press(Entry<LevelListItem>(arg, l => l.levelID), "LevelPressed"); break;
                case "item": Press(Entry<ShopListItem>(arg, i => DataShop.instance.shopItemList.IndexOf(i)), "ShopItemClicked"); break;
                case "language":
                    if (Pick(menu.options_LanguageDropdown, arg)) { Press(menu, "Options_LanguageChanged"); }
                    break;
                case "controls":
                    if (Pick(menu.options_ControlsDropdown, arg)) { Press(menu, "Options_ControlsChanged"); }
                    break;
                case "music":
                    if (Toggle(menu.options_MusicToggle, arg)) { Press(menu, "Options_AudioChanged"); }
                    break;
                case "sound":
                    if (Toggle(menu.options_SoundsToggle, arg)) { Press(menu, "Options_AudioChanged"); }
                    break;
                default: Tap(words[0], arg); break;
            }
            int loads = Engine.loads;
            Engine.Frame();
            //A new scene starts before the player sees it
            if (Engine.loads != loads) { Engine.Frame(); }
        }

        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds && !Engine.quit; t += Time.step) { Engine.Frame(); }
        }

        #region Taps
        static T[] Shown<T>()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        //A list entry the player can see and press
        static T Entry<T>(string arg, Func<T, int> index) where T : Component
        {
            T entry = Shown<T>().FirstOrDefault(e => index(e) == int.Parse(arg) && (e.GetComponent<Button>() == null || e.GetComponent<Button>().interactable));
            if (entry == null) { Console.WriteLine("No such entry on the screen"); }
            return entry;
        }

        //A handler as Unity's event calls it: an exception is logged and the game goes on
        static void Press(Component target, string handler, params object[] args)
        {
            if (target != null) { Engine.Send(target, handler, args); }
        }

        static bool OnScreen(Component widget)
        {
            if (widget != null && widget.gameObject.activeInHierarchy) { return true; }
            Console.WriteLine("No such widget on the screen");
            return false;
        }

        static bool Pick(Dropdown dropdown, string option)
        {
            if (!OnScreen(dropdown)) { return false; }
            int index = dropdown.options.FindIndex(o => o.text == option);
            if (index < 0)
            {
                Console.WriteLine("No such option");
                return false;
            }
            dropdown.value = index;
            dropdown.captionText.text = option;
            return true;
        }

        static bool Toggle(Toggle toggle, string state)
        {
            if (!OnScreen(toggle)) { return false; }
            toggle.isOn = state == "on";
            return true;
        }

        //A shown button's handler, with the argument its onClick gives
        static void Tap(string handler, string arg)
        {
            string tap = (handler + " " + arg).Trim();
            foreach (var button in Game.buttons)
            {
                Button widget = button.on.GetComponent<Button>();
                if (button.tap != tap || !button.on.activeInHierarchy || (widget != null && !widget.interactable)) { continue; }
                MethodInfo method = button.target.GetType().GetMethod(handler);
                Press(button.target, handler, method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
                return;
            }
            Console.WriteLine("Unknown command. " + help);
        }
        #endregion

        #region Screen
        /// <summary>
        /// What the player sees: the active texts and entries, and in a level the bird, enemies,
        /// cars, fireplaces, barbecues, food and projectiles with their positions, and the sounds
        /// heard since the last look.
        /// </summary>
        public static string Show()
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject canvas in Engine.objects.Where(o => o.name == "Canvas").ToList())
            {
                Draw(canvas, 0, screen);
            }
            foreach (GameObject thing in Engine.objects.Where(o => o.activeInHierarchy).ToList())
            {
                GameplayEnemyHandler enemy = thing.GetComponent<GameplayEnemyHandler>();
                string what = thing.tag == "Player" ? "Bird" : enemy != null ? "Enemy " + enemy.enemyName + (thing.GetComponentsInChildren<Transform>().Any(t => t.gameObject.tag == "AggroObj") ? " (angry)" : "")
                    : thing.tag.StartsWith("Food") ? thing.tag.Replace('_', ' ') : thing.tag == "Poop" ? "Poop" : thing.GetComponent<GameplayEnemyProjectile>() != null ? "Projectile"
                    : Game.specialNames.ContainsValue(thing.name) ? thing.name : null;
                if (what != null) { screen.AppendLine(what + " at " + thing.transform.position); }
                AudioSource source = thing.GetComponent<AudioSource>();
                if (source != null && source.lastOneShot != null)
                {
                    screen.AppendLine("Sound: " + source.lastOneShot.name);
                    source.lastOneShot = null;
                }
            }
            return screen.ToString();
        }

        static void Draw(GameObject go, int depth, StringBuilder screen)
        {
            if (!go.activeSelf) { return; }
            string indent = new string(' ', depth * 2);
            Text text = go.GetComponent<Text>();
            ShopListItem item = go.GetComponent<ShopListItem>();
            if (text != null) { screen.AppendLine(indent + go.name + ": " + text.text); }
            else if (item != null)
            {
                screen.AppendLine(indent + "item " + DataShop.instance.shopItemList.IndexOf(item) + ": " + item.itemName + (item.itemBought ? " (bought)" : "") + (item.itemIcon.color.Equals(Color.green) ? " (worn)" : ""));
            }
            else
            {
                Image image = go.GetComponent<Image>();
                string look = image == null ? "" : (image.sprite != null ? " " + image.sprite.name : "") + (image.color.Equals(Color.black) ? " (black)" : image.color.Equals(Color.grey) ? " (grey)" : image.color.Equals(Color.green) ? " (green)" : "");
                screen.AppendLine(indent + "[" + go.name + look + "]");
            }
            foreach (Transform child in go.transform.children) { Draw(child.gameObject, depth + 1, screen); }
        }
        #endregion
    }
}
