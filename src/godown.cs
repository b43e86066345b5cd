using UnityEngine;

public class godown : MonoBehaviour {

    spawnmanager spn;
	// Use this for initialization
	void Start () {
        spn = FindObjectOfType(typeof(spawnmanager)) as spawnmanager;
    }

    // Update is called once per frame
    void Update () {
        if (stats.is_not_collided_yet==false)
        {
            // Moves down until the player hits something; uses deltaTime, so it stops while
            // timeScale is 0.
            transform.Translate(Vector2.down * stats.speed * Time.deltaTime * stats.scro_offset, Space.World);
        }
    }
}
