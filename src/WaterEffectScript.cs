/*
 * While a Player-tagged collider stays in the trigger, reads the tile under the player's position
 * and, by tile name, clears one of the player's walk flags and starts the water sound. Each
 * blocked direction is shared by a plain tile and a Reversed tile of the opposite name, e.g.
 * WaterRight and WaterLeftReversed both block left. AllowWalk runs before each block is set and
 * again on exit, when the sound also stops.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public class WaterEffectScript : MonoBehaviour
{
    // Start is called before the first frame update
    [SerializeField] Tilemap tilemap;
    [SerializeField] AudioClip waterClip;
    AudioSource source;
    string lastTileName;
    public void Start()
    {
        // Needs an AudioSource on this GameObject, since the next line dereferences it.
        source = GetComponent<AudioSource>();
        source.clip = waterClip;
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // Player-tagged objects must carry PlayerControllerScript, as AllowWalk is called on
            // it unconditionally.
            PlayerControllerScript player = collision.gameObject.GetComponent<PlayerControllerScript>();
            // Only the cell holding the player's transform position counts, even if the collider
            // overlaps other water tiles.
            var cell = tilemap.WorldToCell(collision.gameObject.transform.position);
            TileBase cur = tilemap.GetTile(cell);
            player.AllowWalk();
            // An empty cell gives null, so no direction is blocked and no sound starts.
            if (cur)
            {
                switch (cur.name)
                {
                    case "WaterLeftReversed":
                    case "WaterRight":
                        player.AllowWalk();
                        player.canGoLeft = false;
                        // The isPlaying check keeps the clip from restarting on every physics step
                        // the player stays inside.
                        if (!source.isPlaying)
                            source.Play();
                        break;
                    case "WaterLeft":
                    case "WaterRightReversed":
                        player.AllowWalk();
                        player.canGoRight = false;
                        if (!source.isPlaying)
                            source.Play();
                        break;
                    case "WaterDown":
                    case "WaterUpReversed":
                        player.AllowWalk();
                        player.canGoUp = false;
                        if (!source.isPlaying)
                            source.Play();
                        break;
                    case "WaterUp":
                    case "WaterDownReversed":
                        player.AllowWalk();
                        player.canGoDown = false;
                        if (!source.isPlaying)
                            source.Play();
                        break;
                    default:
                        // Any other tile name only logs; no walk flag is cleared.
                        Debug.Log("Unknown tile type!!!");
                        break;
                }
            }
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            PlayerControllerScript player = collision.gameObject.GetComponent<PlayerControllerScript>();
            // Any Player collider leaving stops the sound, whichever tile started it.
            source.Stop();
            player.AllowWalk();
        }
    }
}
