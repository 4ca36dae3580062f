/*
 * Picks and applies a character look: one of two body mesh sets and one of two head sets, each
 * with one of two textures. The choice is recorded in Visuals as body texture, body set, head
 * texture and head set. It is shared with CharacterPublics, which passes it to the ragdoll so the
 * corpse looks the same. With Randomize off, the preset values in Visuals are applied unchanged.
 */
using UnityEngine;

public class CharacterRandomizer : MonoBehaviour {
    public GameObject[] ABodies;
    public GameObject[] AHeads;

    public GameObject[] BBodies;
    public GameObject[] BHeads;
    public GameObject[] BEyes;


    public Texture[] ABodyTextures;
    public Texture[] BBodyTextures;


    public Texture[] AHeadTextures;
    public Texture[] BHeadTextures;

    public bool Randomize = true;

    /// <summary>
    /// A 0 in slot 1 or 3 selects the B set and any other value the A set; slots 0 and 2 index the
    /// texture arrays.
    /// </summary>
    public int[] Visuals = new int[4];
    void Start() {
        if (Randomize) {
            GenerateCharcter();
        } else {
            GenerateCharcter(Visuals);
        }
        CharacterPublics CP = GetComponent<CharacterPublics>();
        if (CP != null) {
            // The array itself is assigned, so both components refer to one array.
            CP.Visuals = Visuals;
        }
    }
    void GenerateCharcter() {
        // Integer Random.Range(0, 2) returns 0 or 1, so each texture array needs at least two
        // entries.
        int TextureIndex = Random.Range(0, 2);
        Visuals[0] = TextureIndex;
        if ((Visuals[1] = Random.Range(0, 2)) == 0) {
            foreach (GameObject G in ABodies) {
                G.SetActive(false);
            }
            foreach (GameObject G in BBodies) {
                G.SetActive(true);
                // Accessing renderer.material gives each renderer its own material instance, so
                // textures set here leave other characters unchanged.
                G.renderer.material.mainTexture = BBodyTextures[TextureIndex];
            }
        } else {
            foreach (GameObject G in ABodies) {
                G.SetActive(true);
                G.renderer.material.mainTexture = ABodyTextures[TextureIndex];
            }
            foreach (GameObject G in BBodies) {
                G.SetActive(false);
            }
        }

        TextureIndex = Random.Range(0, 2);
        Visuals[2] = TextureIndex;
        // The B head brings the BEyes objects with it; the A head hides them.
        if ((Visuals[3] = Random.Range(0, 2)) == 0) {
            foreach (GameObject G in AHeads) {
                G.SetActive(false);
            }
            foreach (GameObject G in BHeads) {
                G.SetActive(true);
                G.renderer.material.mainTexture = BHeadTextures[TextureIndex];
            }

            foreach (GameObject G in BEyes) {
                G.SetActive(true);
            }
        } else {
            foreach (GameObject G in AHeads) {
                G.SetActive(true);
                G.renderer.material.mainTexture = AHeadTextures[TextureIndex];
            }
            foreach (GameObject G in BHeads) {
                G.SetActive(false);
            }

            foreach (GameObject G in BEyes) {
                G.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Rebuilds a look from stored values without randomness. Vis is only read, so Visuals changes
    /// only when Vis is that same array, as in Start.
    /// </summary>
    public void GenerateCharcter(int[] Vis) {
        int TextureIndex = Vis[0];

        if (Vis[1] == 0) {
            foreach (GameObject G in ABodies) {
                G.SetActive(false);
            }
            foreach (GameObject G in BBodies) {
                G.SetActive(true);
                G.renderer.material.mainTexture = BBodyTextures[TextureIndex];
            }
        } else {
            foreach (GameObject G in ABodies) {
                G.SetActive(true);
                G.renderer.material.mainTexture = ABodyTextures[TextureIndex];
            }
            foreach (GameObject G in BBodies) {
                G.SetActive(false);
            }
        }

        TextureIndex = Vis[2];
        if (Vis[3] == 0) {
            foreach (GameObject G in AHeads) {
                G.SetActive(false);
            }
            foreach (GameObject G in BHeads) {
                G.SetActive(true);
                G.renderer.material.mainTexture = BHeadTextures[TextureIndex];
            }

            foreach (GameObject G in BEyes) {
                G.SetActive(true);
            }
        } else {
            foreach (GameObject G in AHeads) {
                G.SetActive(true);
                G.renderer.material.mainTexture = AHeadTextures[TextureIndex];
            }
            foreach (GameObject G in BHeads) {
                G.SetActive(false);
            }

            foreach (GameObject G in BEyes) {
                G.SetActive(false);
            }
        }
    }
}
