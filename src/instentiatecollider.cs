using UnityEngine;

public class instentiatecollider : MonoBehaviour {
    
    /// <summary>
    /// The static field is shared by every instance and holds one of these four values.
    /// </summary>
    public enum nextquad { snow, jungle, city, desert };
    public static nextquad nextquad_obj;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

   
}
