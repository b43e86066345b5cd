using UnityEngine;

public class rotate : MonoBehaviour {

	public Vector3 direction;
    public float speed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Rotates in degrees per second: direction (0,0,1) with speed 90 turns 90° a second about
		// z.
		this.transform.Rotate(direction * Time.deltaTime * speed);
	}

}
