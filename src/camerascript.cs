using UnityEngine;

public class camerascript : MonoBehaviour {

    public Transform player;
    public float y;
    public float z = -10;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Follows the player on x only; y and z stay fixed from the inspector.
        transform.position = new Vector3(player.position.x, y, z);
	}
}
