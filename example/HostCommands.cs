/*
 * Parses one-line text commands and turns them into calls on Engine: waits, pointer presses and
 * releases, key presses, screen resizes, reflective method calls on components, and a plain-text
 * dump of what is shown. Run splits a line on whitespace and dispatches on the first word. Most
 * input commands end with Engine.Frame, so their effect is processed before the next line is read.
 * Find walks the active hierarchy under each root returned by Engine.DrawOrder, and both Click and
 * Screen build on it. The N in a Type#N target and the order of the dump therefore follow that
 * draw order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// The start's commands: frames, pointer, keys, button clicks and a text view of the screen.
public static class HostCommands
{
    /// <summary>
    /// Invariant culture makes numbers such as 0.5 parse and print with a dot, whatever the machine
    /// locale.
    /// </summary>
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    /// <summary>
    /// Returns false to stop reading commands: on quit, or when Engine.quitRequested is set after
    /// the command. A blank line does nothing and returns true without checking quitRequested. A
    /// missing argument makes parts[1] or parts[2] throw IndexOutOfRangeException, and a bad number
    /// throws from Parse; neither is caught here.
    /// </summary>
    public static bool Run(string line)
    {
        // Splitting with a null separator splits on any whitespace, and RemoveEmptyEntries drops
        // runs of spaces, so "tap  10 20" yields exactly three parts.
        var parts = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return true;
        switch (parts[0])
        {
            case "quit": return false;
            case "wait": Engine.RunSeconds(float.Parse(parts[1], inv)); break;
            case "screen": Engine.Print(Screen()); break;
            // tap presses and releases at one point, while press alone leaves the pointer down
            // until a later release command.
            case "tap": Tap(Point(parts)); break;
            case "press": Engine.Press(Point(parts)); Engine.Frame(); break;
            // release ignores any arguments and always releases at the origin.
            case "release": Engine.Release(Vector2.zero); Engine.Frame(); break;
            case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), parts[1])); Engine.Frame(); break;
            // Width and height go through int.Parse, so "800.5" throws.
            case "resize": UnityEngine.Screen.width = int.Parse(parts[1]); UnityEngine.Screen.height = int.Parse(parts[2]); Engine.Frame(); break;
            // Everything after the method name is passed as string arguments. For example, "click
            // PopupIAPShop ChangeShopType Customize" calls ChangeShopType("Customize") on the
            // first active PopupIAPShop.
            case "click": Click(parts[1], parts[2], parts.Skip(3).ToArray()); Engine.Frame(); break;
            default: Engine.Print("unknown command: " + parts[0]); break;
        }
        // Checked after every command, so a quit request set while the command ran also ends the
        // loop.
        return !Engine.quitRequested;
    }

    /// <summary>
    /// Reads x from parts[1] and y from parts[2] with invariant culture; any further parts are
    /// ignored.
    /// </summary>
    static Vector2 Point(string[] parts) { return new Vector2(float.Parse(parts[1], inv), float.Parse(parts[2], inv)); }

    /// <summary>
    /// Prints whatever Engine.Press returned as the hit, by component type name and object name,
    /// then releases at the same point.
    /// </summary>
    public static void Tap(Vector2 point)
    {
        var hit = Engine.Press(point);
        Engine.Print("tap " + point + " -> " + (hit == null ? "nothing" : hit.GetType().Name + " " + hit.name));
        Engine.Release(point);
        Engine.Frame();
    }

    /// <summary>
    /// Depth-first, with each parent before its children. An inactive object ends the walk of its
    /// whole subtree.
    /// </summary>
    static IEnumerable<GameObject> Walk(GameObject go)
    {
        if (!go.activeInHierarchy) yield break;
        yield return go;
        foreach (Transform child in go.transform)
            foreach (var g in Walk(child.gameObject)) yield return g;
    }

    /// The active components of a type, in the order they are drawn.
    public static List<Component> Find(Type type)
    {
        // GetComponent takes only the first component of the type on each object, so two on one
        // object count once.
        return Engine.DrawOrder().SelectMany(Walk).Select(go => go.GetComponent(type)).Where(c => c != null).ToList();
    }

    /// <summary>
    /// Searches loaded assemblies in AppDomain order and returns the first Component subtype whose
    /// simple name matches. Namespaces are ignored, so a same-named type in an earlier assembly
    /// wins. Throws ArgumentException when nothing matches.
    /// </summary>
    public static Type TypeByName(string name)
    {
        foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
        {
            var t = asm.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            if (t != null) return t;
        }
        throw new ArgumentException("no component type " + name);
    }

    /// Calls a public method of the N-th active component of a type, as its Button or Toggle would.
    public static object Click(string typeAndIndex, string method, params string[] args)
    {
        // The target is TypeName or TypeName#N; "Popup#1" picks the second active Popup in draw
        // order.
        var split = typeAndIndex.Split('#');
        var type = TypeByName(split[0]);
        int index = split.Length > 1 ? int.Parse(split[1]) : 0;
        var found = Find(type);
        // An index past the end of the found list prints a message and returns null instead of
        // throwing.
        if (index >= found.Count)
        {
            Engine.Print("click: no active " + typeAndIndex);
            return null;
        }
        var target = found[index];
        // Picks the first public instance method, inherited ones included, with this name and the
        // same parameter count. Overloads that differ only in parameter types are not told apart.
        var m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
        if (m == null)
        {
            Engine.Print("click: " + type.Name + " has no public " + method + " taking " + args.Length);
            return null;
        }
        var ps = m.GetParameters();
        var values = new object[args.Length];
        // Each string is converted to the parameter type at the same position.
        for (int i = 0; i < args.Length; i++) values[i] = Convert(args[i], ps[i].ParameterType);
        object result = null;
        // The call goes through Engine.Guard. result stays null for a void method, and also if the
        // lambda does not reach the assignment.
        Engine.Guard(() => result = m.Invoke(target, values));
        return result;
    }

    /// <summary>
    /// A Toggle parameter is looked up by GameObject name among active toggles; for
    /// ChangeShopTypeByToggle the argument is therefore the toggle's object name. Enums parse by
    /// member name, Color goes through GameHost.ParseColor, and any other type uses
    /// Convert.ChangeType with invariant culture.
    /// </summary>
    static object Convert(string arg, Type type)
    {
        if (type == typeof(Toggle))
        {
            var toggle = (Toggle)Find(typeof(Toggle)).FirstOrDefault(t => t.name == arg);
            if (toggle == null) throw new ArgumentException("no active toggle " + arg);
            // The Toggle isOn setter notifies its listeners when the value changes, and that
            // happens before the method itself is invoked.
            toggle.isOn = true;
            return toggle;
        }
        if (type.IsEnum) return Enum.Parse(type, arg);
        if (type == typeof(Color)) return GameHost.ParseColor(arg);
        return System.Convert.ChangeType(arg, type, inv);
    }

    /// <summary>
    /// Keeps at most three names, ending with the object itself. An object C under A/B/ gives
    /// "A/B/C", and any deeper ancestors are dropped.
    /// </summary>
    static string Path(GameObject go)
    {
        var names = new List<string>();
        for (var t = go.transform; t != null && names.Count < 3; t = t.parent) names.Insert(0, t.name);
        return string.Join("/", names);
    }

    /// <summary>
    /// Reads the five layer images by field name through GameHost.Get and lists the sprite names of
    /// those that are enabled and have a sprite, after the body image's color.
    /// </summary>
    static string CustomTile(CustomizeTileUI custom)
    {
        var parts = new[] { "imageBottom", "imageTop", "imageHair", "imageEye", "imageLip" }
            .Select(f => (Image)GameHost.Get(custom, f)).Where(i => i.enabled && i.sprite != null).Select(i => i.sprite.name);
        return "custom tile body " + ((Image)GameHost.Get(custom, "imageBody")).color + string.Concat(parts.Select(p => " " + p));
    }

    /// <summary>
    /// Rounds the worldRect to whole units as "(x,y WxH)". The cast throws if the component is not
    /// on a RectTransform.
    /// </summary>
    static string Rect(Component c)
    {
        var r = ((RectTransform)c.transform).worldRect;
        return string.Format(inv, "({0:0},{1:0} {2:0}x{3:0})", r.x, r.y, r.width, r.height);
    }

    /// What is on screen: open popups, the shown texts and images, and the tiles of the board.
    public static string Screen()
    {
        var sb = new StringBuilder();
        sb.AppendLine("--- screen " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height + ", scene " + Engine.activeSceneName + " ---");
        var popups = Find(typeof(Popup)).Cast<Popup>().ToList();
        if (popups.Count > 0) sb.AppendLine("popups: " + string.Join(" > ", popups.Select(p => p.type.ToString())));
        // The jewels line appears only when the first active UIManager's jewelCurrencyCamera
        // object is active in the hierarchy. With no active UIManager the pattern match fails and
        // jewel is false.
        var jewel = Find(typeof(UIManager)).FirstOrDefault() is UIManager ui && ((Camera)GameHost.Get(ui, "jewelCurrencyCamera")).gameObject.activeInHierarchy;
        if (jewel) sb.AppendLine("jewels: " + PlayerDataManager.Instance.GetOwnJewel());
        var roots = Engine.DrawOrder();
        // Persistent roots are listed first, so with a popup open they appear above the "behind
        // the popups" heading.
        foreach (var root in roots.Where(Engine.IsPersistent)) Describe(root, sb);
        if (popups.Count > 0) sb.AppendLine("behind the popups:");
        foreach (var root in roots.Where(r => !Engine.IsPersistent(r))) Describe(root, sb);
        sb.Append("---");
        return sb.ToString();
    }

    /// <summary>
    /// A Tile object is summarized on one line and its children are not visited. Any other object
    /// prints one line per matching component and then recurses into its children. An inactive
    /// object ends the branch.
    /// </summary>
    static void Describe(GameObject go, StringBuilder sb)
    {
        if (!go.activeInHierarchy) return;
        var tile = go.GetComponent<Tile>();
        if (tile != null)
        {
            var r = ((RectTransform)tile.transform).worldRect;
            // A tile is skipped when its rect ends at or below y 0 or starts at or above the
            // screen height, which means it lies wholly off screen.
            if (r.yMax <= 0 || r.y >= UnityEngine.Screen.height) return;
            // Start tiles append their first non-empty child text; if no child text is non-empty,
            // only a space is added.
            string extra = tile is TileStart ? " " + tile.GetComponentsInChildren<Text>().FirstOrDefault(t => t.text.Length > 0)?.text : "";
            var skin = (Image)GameHost.Get(tile, "tileImage");
            // A CustomizeTileUI among the children takes precedence over the tileImage sprite
            // name.
            var custom = tile.GetComponentInChildren<CustomizeTileUI>();
            if (custom != null) extra += " [" + CustomTile(custom) + "]";
            else if (skin.gameObject.activeInHierarchy && skin.sprite != null) extra += " [" + skin.sprite.name + "]";
            sb.AppendLine(string.Format("tile {0} col {1} row {2} len {3} {4}{5}{6}", tile.type, tile.col, tile.row, tile.length, Rect(tile),
                tile.isClearTile ? " cleared" : "", extra));
            return;
        }
        foreach (var c in go.GetComponents<Component>())
        {
            // Each component is checked against these cases in order, and only the first match
            // prints. A CanvasGroup counts only when its parent has a SceneLoading.
            if (c is Text text && text.enabled && text.text.Length > 0) sb.AppendLine("text " + Path(go) + ": " + text.text);
            else if (c is Image image && image.enabled && image.sprite != null) sb.AppendLine("image " + Path(go) + ": " + image.sprite.name);
            else if (c is InputField input && input.enabled) sb.AppendLine("input " + Path(go) + ": " + input.text);
            else if (c is CustomizeTileUI custom) sb.AppendLine(CustomTile(custom) + " " + Path(go));
            else if (c is TileFail) sb.AppendLine("tile-fail " + Rect(c));
            else if (c is CanvasScaler scaler) sb.AppendLine("canvas scaler " + Path(go) + ": match " + scaler.matchWidthOrHeight.ToString(inv));
            else if (c is CanvasGroup panel && go.transform.parent?.GetComponent<SceneLoading>() != null)
                sb.AppendLine("loading panel " + go.name + ": alpha " + panel.alpha.ToString("0.00", inv));
        }
        foreach (Transform child in go.transform)
            Describe(child.gameObject, sb);
    }
}
