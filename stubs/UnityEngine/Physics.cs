// Stand-in for the Unity engine, written from the scripts' use: the camera, 2D box colliders with
// their collision messages, point raycasts by layer, and layer names.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // The camera maps screen points to world points one to one.
    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider2D : Component
    {
    }

    // A box centred on the object's x and y; z is ignored.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector2 point) =>
            Mathf.Abs(point.x - transform.position.x) <= size.x / 2 && Mathf.Abs(point.y - transform.position.y) <= size.y / 2;

        internal bool Overlaps(BoxCollider2D other) =>
            Mathf.Abs(other.transform.position.x - transform.position.x) < (size.x + other.size.x) / 2 &&
            Mathf.Abs(other.transform.position.y - transform.position.y) < (size.y + other.size.y) / 2;
    }

    // Marks an object that takes part in collisions with any other collider.
    public class Rigidbody2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;

        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static readonly List<(BoxCollider2D, BoxCollider2D)> contacts = new List<(BoxCollider2D, BoxCollider2D)>();

        static List<BoxCollider2D> Colliders() => EngineLoop.Live().SelectMany(go => go.GetComponents<BoxCollider2D>()).ToList();

        // With a zero distance: the active collider containing the point, on a layer in the mask.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            foreach (BoxCollider2D collider in Colliders())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) != 0 && collider.Contains(origin))
                    return new RaycastHit2D { collider = collider };
            }
            return new RaycastHit2D();
        }

        // Pairs where one object has a Rigidbody2D get Enter on the first frame they overlap, Stay
        // on later frames and Exit when they part, sent to the scripts on both objects.
        internal static void Step()
        {
            List<BoxCollider2D> colliders = Colliders();
            List<(BoxCollider2D, BoxCollider2D)> touching = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && a.Overlaps(b))
                        touching.Add((a, b));
                }
            }
            foreach (var pair in touching)
                Send(pair, contacts.Contains(pair) ? "OnCollisionStay2D" : "OnCollisionEnter2D");
            foreach (var pair in contacts.Except(touching).ToArray())
                Send(pair, "OnCollisionExit2D");
            contacts.Clear();
            contacts.AddRange(touching);
        }

        static void Send((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            EngineLoop.SendAll(pair.a.gameObject, message, new Collision2D(pair.b.gameObject));
            EngineLoop.SendAll(pair.b.gameObject, message, new Collision2D(pair.a.gameObject));
        }
    }

    // The game's own layers, as the project's layer settings would hold them.
    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TileLayer": return 8;
                case "TeleporterLayer": return 9;
                case "TutorialLayer": return 10;
                default: return -1;
            }
        }
    }
}
