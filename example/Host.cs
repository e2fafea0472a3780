// The example host: Unity's part for the game's scripts. It loads the assets, builds and starts the scene,
// runs the frames and turns the commands it is given into input, clicks, calls and drags; `show` prints
// the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public class Host
    {
        /// <summary>
        /// Every frame advances time by this fixed step, so wait 2 runs 20 frames and wait 0.04
        /// rounds to zero frames.
        /// </summary>
        public const float frameTime = 0.1f;
        public GameAssets assets;
        public GameScene scene;

        public Host(int redactionIndex = -1)
        {
            // Engine state is reset before any asset or scene object is created.
            Engine.Reset();
            assets = new GameAssets();
            scene = new GameScene(assets);
            // The redaction is assigned before the scene root is activated; -1 is the default when
            // Program gets no argument.
            assets.player.assignPlayerRedaction(redactionIndex);
            scene.root.SetActive(true);
            Engine.Broadcast("OnApplicationFocus", true);
        }

        public void wait(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds / frameTime); i++) frame();
        }

        // A frame, then Unity's part after rendering: the magnifier grabs the screen under its lens.
        static void frame()
        {
            Engine.Frame(frameTime);
            // FindObjectsOfTypeAll also returns inactive objects, hence the isActiveAndEnabled
            // check before grabbing.
            foreach (var m in Resources.FindObjectsOfTypeAll<MagnifierController>()) if (m.isActiveAndEnabled) m.doGrab();
        }

        public void quit() => Engine.Broadcast("OnApplicationQuit");

        public static GameObject find(string path)
        {
            string[] names = path.Split('/');
            // The first segment must name a root object; each later segment goes one level down
            // through Transform.Find, so "Canvas/Menu/Play" walks three levels.
            var found = Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(g => g.transform.parent == null && g.name == names[0]);
            foreach (string name in names.Skip(1))
                found = found?.transform.Find(name)?.gameObject;
            // Any missing segment turns found to null through the ?. chain, which ends in this
            // exception naming the whole path.
            return found ?? throw new ArgumentException("no object at " + path);
        }

        public string run(string line)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # produce no output.
            if (w.Length == 0 || w[0].StartsWith("#")) return "";
            switch (w[0])
            {
                case "wait": wait(float.Parse(w[1], CultureInfo.InvariantCulture)); return "";
                case "key":
                    // Keys are parsed by KeyCode name, so an unknown name throws; the keys are
                    // held for exactly one frame and released in finally even if that frame
                    // throws.
                    var keys = w.Skip(1).Select(k => Enum.Parse<KeyCode>(k)).ToArray();
                    Input.press(keys);
                    try { frame(); }
                    finally { Input.release(keys); }
                    return "";
                case "click": click(find(w[1])); return "";
                case "call": return call(find(w[1]), w[2], w.Length > 3 ? w[3] : null);
                case "drag": drag(find(w[1]), float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture)); return "";
                case "show": return show(w.Length > 1 ? find(w[1]) : scene.root);
                // Unknown commands return a message rather than throwing.
                default: return "unknown command: " + w[0];
            }
        }

        public static void click(GameObject target)
        {
            ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            frame();
        }

        public static string call(GameObject target, string method, string arg)
        {
            int count = arg == null ? 0 : 1;
            foreach (var component in target.GetComponents<Component>())
            {
                // Picks the first component, in GetComponents order, with a public instance method
                // of that name taking zero parameters, or one when an argument is given.
                var m = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
                if (m == null) continue;
                object[] args = count == 0 ? new object[0] : new[] { convert(arg, m.GetParameters()[0].ParameterType) };
                object result = m.Invoke(component, args);
                frame();
                // One frame runs after the call; a null result prints as an empty string.
                return result == null ? "" : result.ToString();
            }
            throw new ArgumentException("no component with " + method + " on " + target.name);
        }

        static object convert(string arg, Type type)
        {
            // Engine object parameters are resolved by name among all loaded objects, and First
            // throws if none matches.
            if (typeof(UnityEngine.Object).IsAssignableFrom(type))
                return Resources.FindObjectsOfTypeAll(type).First(o => o.name == arg);
            // Other parameter types are converted with the invariant culture, so "2.5" parses as a
            // float whatever the locale.
            return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        // A horizontal pointer drag over the object, from its local x1 to x2, in ten steps.
        public static void drag(GameObject target, float x1, float x2)
        {
            Vector3 origin = target.transform.position;
            PointerEventData at(float x, float dx) => new PointerEventData(EventSystem.current) { position = new Vector2(origin.x + x, origin.y - 5), delta = new Vector2(dx, 0) };
            // From x1 0 to x2 100, step is 10: begin at 0, ten drag events at 10 through 100, end
            // at 100, each 5 units below the object's origin with delta 10.
            float step = (x2 - x1) / 10;
            ExecuteEvents.Execute(target, at(x1, step), ExecuteEvents.beginDragHandler);
            for (int i = 1; i <= 10; i++) ExecuteEvents.Execute(target, at(x1 + step * i, step), ExecuteEvents.dragHandler);
            ExecuteEvents.Execute(target, at(x2, step), ExecuteEvents.endDragHandler);
            frame();
        }

        public static string show(GameObject target)
        {
            var sb = new StringBuilder();
            void visit(Transform t, int depth)
            {
                // An object with activeSelf false is skipped together with its whole subtree;
                // depth adds two spaces of indent per level.
                if (!t.gameObject.activeSelf) return;
                sb.Append(new string(' ', depth * 2)).Append(t.gameObject.name).Append(state(t.gameObject)).Append('\n');
                for (int i = 0; i < t.childCount; i++) visit(t.GetChild(i), depth + 1);
            }
            visit(target.transform, 0);
            return sb.ToString();
        }

        static string state(GameObject go)
        {
            var sb = new StringBuilder();
            var text = go.GetComponent<TMP_Text>();
            if (text != null && text.text != "")
            {
                // Text is cut first to maxVisibleCharacters, then to 80 characters plus "..." if
                // still longer.
                string visible = text.text.Length > text.maxVisibleCharacters ? text.text.Substring(0, text.maxVisibleCharacters) : text.text;
                sb.Append(" \"").Append(visible.Length > 80 ? visible.Substring(0, 80) + "..." : visible).Append('"');
                // Only font materials whose names end in Mat are printed, such as
                // titleCollectedMat.
                if (text.fontMaterial.name.EndsWith("Mat")) sb.Append(' ').Append(text.fontMaterial.name);
            }
            var image = go.GetComponent<Image>();
            // Fill is printed only when below 1, with two decimals.
            if (image != null && image.fillAmount < 1) sb.Append(" fill=").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            if (image != null && image.sprite != null) sb.Append(" sprite=").Append(image.sprite.name);
            // Text graphics and pure opaque white are skipped, so only tinted or transparent
            // graphics print a color.
            foreach (var graphic in go.GetComponents<Graphic>().Where(g => !(g is TMP_Text) && (g.color.r < 1 || g.color.g < 1 || g.color.b < 1 || g.color.a < 1)))
                sb.Append(" color=").Append(graphic.color);
            var raw = go.GetComponent<RawImage>();
            if (raw != null && raw.texture != null) sb.Append(" image=").Append(raw.texture.name);
            var button = go.GetComponent<Button>();
            if (button != null) sb.Append(button.interactable ? " [button]" : " [button disabled]");
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null) sb.Append(toggle.isOn ? " [on]" : " [off]");
            var scroll = go.GetComponent<ScrollRect>();
            if (scroll != null) sb.Append(" scroll=").Append(new Vector2(scroll.horizontalNormalizedPosition, scroll.verticalNormalizedPosition));
            return sb.ToString();
        }
    }
}
