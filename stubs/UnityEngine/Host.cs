// Stand-in for the Unity engine, written for this project: the player loop and build settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // Unity's player loop; the host registers the scene builders by build index and calls Frame.
    public static class Host
    {
        public static readonly List<Action> scenes = new List<Action>();
        public static double time;
        public static bool quitCalled;

        internal static readonly List<GameObject> objects = new List<GameObject>(), doomed = new List<GameObject>();
        internal static int? levelToLoad;
        static int frameCount;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double until, int frame)> routines = new List<(MonoBehaviour, IEnumerator, double, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static GameObject hover, pressed;

        public static void Frame(float deltaTime)
        {
            time += deltaTime;
            frameCount++;
            Input.Advance();

            List<Component> live = Live();
            foreach (Component c in live.Where(c => !c.awoken))
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            foreach (Component c in live.Where(c => !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }

            List<Collider2D> cols = Live().OfType<Collider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (cols[i].bounds.Intersects(cols[j].bounds))
                    {
                        now.Add((cols[i], cols[j]));
                        // Every pair of overlapping colliders gets OnTriggerStay2D each frame,
                        // with no trigger or Rigidbody2D check and no OnTriggerEnter2D, unlike
                        // Unity.
                        Touch(cols[i], cols[j], "OnTriggerStay2D");
                    }
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2))
                Touch(a, b, "OnTriggerExit2D");
            touching = now;

            Camera cam = ActiveCamera();
            GameObject over = cam ? Hit(cam.ScreenToWorldPoint(Input.mousePosition), ~0)?.gameObject : null;
            if (hover && hover != over) Send(hover, "OnMouseExit");
            hover = over;
            // Only OnMouseOver, OnMouseExit, OnMouseDown and OnMouseUp are sent; unlike Unity,
            // there is no OnMouseEnter, OnMouseDrag or OnMouseUpAsButton.
            if (over) Send(over, "OnMouseOver");
            if (over && Input.GetMouseButtonDown(0)) Send(pressed = over, "OnMouseDown");
            if (pressed && Input.GetMouseButtonUp(0))
            {
                Send(pressed, "OnMouseUp");
                pressed = null;
            }

            foreach (Component c in Live().Where(c => c is Behaviour b && b.enabled && c.started))
                if (c && c.gameObject.activeInHierarchy) Call(c, "Update");

            var due = routines.Where(r => frameCount > r.frame && time >= r.until).ToList();
            routines.RemoveAll(r => !r.owner || due.Contains(r));
            foreach (var r in due.Where(r => r.owner)) Resume(r.owner, r.routine);

            foreach (AudioSource source in objects.SelectMany(o => o.components).OfType<AudioSource>().ToList())
                source.Run(deltaTime);

            doomed.ToList().ForEach(Kill);
            doomed.Clear();
            if (levelToLoad is int level)
            {
                levelToLoad = null;
                objects.Where(o => o.transform.parent == null && !o.kept).ToList().ForEach(Kill);
                Application.loadedLevel = level;
                scenes[level]();
            }
        }

        // The enabled camera of an active object, that the player sees through.
        public static Camera ActiveCamera() =>
            objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // The topmost active collider in layerMask at point: the lowest z, then the one created last.
        internal static Collider2D Hit(Vector3 point, int layerMask) =>
            Live().OfType<Collider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.bounds.Contains(point))
                .OrderBy(c => c.transform.position.z).ThenBy(c => -objects.IndexOf(c.gameObject)).FirstOrDefault();

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0), frameCount));
        }

        static List<Component> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();

        static void Kill(GameObject go)
        {
            go.transform.children.ToList().ForEach(t => Kill(t.gameObject));
            go.transform.Attach(null);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Touch(Collider2D a, Collider2D b, string message)
        {
            Send(a.gameObject, message, b);
            Send(b.gameObject, message, a);
        }

        static void Send(GameObject go, string message, params object[] args) =>
            go.components.ToList().ForEach(c => Call(c, message, args));

        // Messages, Awake, Start and Update are found by name.
        static void Call(Component c, string message, params object[] args) =>
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
