using UnityEngine;

/// <summary>
/// Drops hurdles, thunder and animal faces from spawnpoint. Gamemanager.startgame starts both loops
/// once; they keep themselves going with Invoke and spawn only while a run is on.
/// </summary>
public class spawnmanager : MonoBehaviour {

    public GameObject[] hurdles;
    public GameObject[] faces;
    public Transform spawnpoint;
    public float spawntime = 2f;
    public float facetime = 4f;
    public bool quadchanging;

    public void m_spawn()
    {
        if (stats.is_Game_started && !stats.is_not_collided_yet && !quadchanging)
        {
            Instantiate(hurdles[Random.Range(0, hurdles.Length)], spawnpoint.position, Quaternion.identity);
        }
        Invoke("m_spawn", spawntime);
    }

    public void m_spawnface()
    {
        if (stats.is_Game_started && !stats.is_not_collided_yet)
        {
            Instantiate(faces[Random.Range(0, faces.Length)], spawnpoint.position, Quaternion.identity);
            // The face tutorial shows with the faces until the tutorial is seen.
            if (stats.is_taturial_seen == false)
            {
                GetComponent<Gamemanager>().taturialfaceon();
            }
        }
        Invoke("m_spawnface", facetime);
    }

    public void reset_resethurdls()
    {
        // Every falling piece carries godown.
        foreach (godown piece in FindObjectsOfType<godown>())
        {
            Destroy(piece.gameObject);
        }
        // Gamemanager.resetbool clears it 0.5 s later.
        stats.reset = true;
    }
}
