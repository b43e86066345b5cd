/*
 * Reads touch input every frame and writes debug readouts into Text fields. For the first touch it
 * shows the world point, logs a 3D physics raycast hit, and, on the frame the touch begins, shows
 * where it meets a horizontal plane through this object. It also counts fingers still on screen.
 * instentiate spawns pref at a given transform's position and rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class listner : MonoBehaviour
{

    RaycastHit hit;
    public Text tst;
    public Text txt;
    public Text tgt;
    public Text ttt;
    public GameObject pref;
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

        if (Input.touchCount > 0)
        {
            Vector3 middle = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            tst.text = " ss11" + middle;
            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            tst.text = " 11";
            // Physics.Raycast only hits 3D colliders, and the logged position is the
            // screen-to-world point, not hit.point.
            if (Physics.Raycast(ray, out hit))
            {
                print("wpn realm hit");

                Vector3 pos = middle = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                tst.text = "3d " + pos+"  count  "+Input.touchCount;
                print(("3d " + pos));
            }
        }




        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                // The plane faces up and passes through this object, so rayPoint lies at this
                // object's height.
                Plane objPlane = new Plane(Vector3.up, transform.position);

                float rayDistance = 0.0f;
                if (objPlane.Raycast(ray, out rayDistance) == true)
                {
                    Vector3 rayPoint = ray.GetPoint(rayDistance);

                    ttt.text = (" 11  wwww" + rayPoint);
                }

            }
        }


        // Touches that ended or were cancelled still appear in Input.touches for that frame, so
        // they are left out of the count.
        int fingerCount = 0;
       
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
                fingerCount++;
        }

        if (fingerCount > 0)
        {
            tgt.text = "User has " + fingerCount + " finger(s) touching the screen";
        }



        
    }

    public void instentiate(Transform pos)
    {
        Instantiate(pref, pos.position, pos.rotation);
    }
   

}
