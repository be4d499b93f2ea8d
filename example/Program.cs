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
        const string help = "Commands: <handler> [argument] (a button, e.g. NestPressed, Nest_BuyBird 0), bird N, level N, item N, " +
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
                    float[] axes = arg.Split(' ').Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
                    GameplayBirdHandler.instance.joystickController.m_HorizontalVirtualAxis.value = axes[0];
                    GameplayBirdHandler.instance.joystickController.m_VerticalVirtualAxis.value = axes[1];
                    break;
                case "bird": Entry<BirdListItem>(arg, b => b.birdID)?.BirdPressed(); break;
                case "level": Entry<LevelListItem>(arg, l => l.levelID)?.LevelPressed(); break;
                case "item": Entry<ShopListItem>(arg, i => DataShop.instance.shopItemList.IndexOf(i))?.ShopItemClicked(); break;
                case "language":
                    if (Pick(menu.options_LanguageDropdown, arg)) { menu.Options_LanguageChanged(); }
                    break;
                case "controls":
                    if (Pick(menu.options_ControlsDropdown, arg)) { menu.Options_ControlsChanged(); }
                    break;
                case "music":
                    menu.options_MusicToggle.isOn = arg == "on";
                    menu.Options_AudioChanged();
                    break;
                case "sound":
                    menu.options_SoundsToggle.isOn = arg == "on";
                    menu.Options_AudioChanged();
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

        static bool Pick(Dropdown dropdown, string option)
        {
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

        //A button's handler: the first public method of that name on the scene's scripts
        static void Tap(string handler, string arg)
        {
            foreach (MonoBehaviour script in Shown<MonoBehaviour>())
            {
                MethodInfo method = script.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance);
                if (method == null || method.DeclaringType.Namespace?.StartsWith("Unity") == true || method.GetParameters().Length > 1) { continue; }
                object[] args = method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                method.Invoke(script, args);
                return;
            }
            Console.WriteLine("Unknown command. " + help);
        }
        #endregion

        #region Screen
        /// <summary>
        /// What the player sees: the active texts and entries, and in a level the bird, enemies,
        /// food and projectiles with their positions, and the sounds heard since the last look.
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
                    : thing.tag.StartsWith("Food") ? thing.tag.Replace('_', ' ') : thing.tag == "Poop" ? "Poop" : thing.GetComponent<GameplayEnemyProjectile>() != null ? "Projectile" : null;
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
