// Stand-in for the Unity engine (not the engine itself): sound, animation, UI images and tilemaps, with blank
// placeholder clips, sprites and tiles that carry only a name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays from the start; playing until the clip's length has passed in unscaled time.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        float? startedAt;

        public bool isPlaying => clip != null && Time.realtimeSinceStartup - startedAt < clip.length;

        public void Play() => startedAt = Time.realtimeSinceStartup;
        public void Stop() => startedAt = null;
    }

    /// <summary>Keeps the last trigger; an animation event sends a method to the object a set time after its trigger.</summary>
    public class Animator : Component
    {
        internal static readonly List<(Animator animator, float due, string method)> pending = new List<(Animator, float, string)>();
        readonly Dictionary<string, (string method, float delay)> events = new Dictionary<string, (string, float)>();

        public string lastTrigger { get; private set; }

        public void AddEvent(string trigger, string method, float delay) => events[trigger] = (method, delay);

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            if (events.TryGetValue(name, out var e)) pending.Add((this, Time.realtimeSinceStartup + e.delay, e.method));
        }

        internal static void FireEvents()
        {
            var due = pending.Where(p => p.due <= Time.realtimeSinceStartup).ToList();
            pending.RemoveAll(due.Contains);
            foreach (var (animator, _, method) in due.Where(p => p.animator)) animator.gameObject.Send(method);
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object { }

    public class Tile : TileBase
    {
        public Tile(string name) => this.name = name;
    }

    /// <summary>Cells of one unit: a position's cell is the floor of its x and y.</summary>
    public class Tilemap : Component
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        public void SetTile(Vector3Int position, TileBase tile) => tiles[position] = tile;
        public TileBase GetTile(Vector3Int position) => tiles.GetValueOrDefault(position);
        public Vector3Int WorldToCell(Vector3 position) => new Vector3Int((int)System.MathF.Floor(position.x), (int)System.MathF.Floor(position.y), 0);
    }
}
