/*
 * Handles the player's 2D trigger contacts and decides a hit or a loss. A hurdle or thunder
 * collider, or an animal whose name differs from stats.currentanimal_obj, plays a sound, sets
 * stats.is_not_collided_yet to stop the scrolling, pauses the child animations, shows the overlay
 * images and an interstitial, and after 1.5 seconds opens the failed panel through canvasmanager.
 * A matching animal plays a sound and adds 10 points.
 */
using UnityEngine;
using UnityEngine.UI;

public class playercontroller : MonoBehaviour {

    public AudioClip hitsound;
    public AudioClip facesound;
    public AudioClip thundersound;

    AudioSource audioSource;
  
    Gamemanager gamemanager;

    // Use this for initialization
    void Start () {

        audioSource = GetComponent<AudioSource>();
        // The first Gamemanager in the scene is used, and canvasmanager is fetched from the same
        // object.
        gamemanager = FindObjectOfType(typeof(Gamemanager)) as Gamemanager;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "thundercollider")
        {
            audioSource.PlayOneShot(thundersound);

            // true here means a collision has happened; godown and scroller stop moving while it
            // is set.
            stats.is_not_collided_yet = true;
            playeranimoff();
            gamemanager.imgonn();
            gamemanager.GetComponent<canvasmanager>().failed_ad();
            Invoke("collided", 1.5f);

        }
        if (other.gameObject.tag == "hurdlecollider")
        {
            audioSource.PlayOneShot(hitsound);

            stats.is_not_collided_yet = true;
            playeranimoff();
            gamemanager.imgonn();
            gamemanager.GetComponent<canvasmanager>().failed_ad();
            Invoke("collided", 1.5f);

        }


        if (other.gameObject.tag == "animal")
        {
            // Compares the object's name with the enum value's name, e.g. an object named "dog"
            // matches when dog is selected.
            if (other.gameObject.name == stats.currentanimal_obj.ToString())
            {
                audioSource.PlayOneShot(facesound);
                gamemanager.set_points(10);
            }
            else
            {
                audioSource.PlayOneShot(thundersound);
                
             
                stats.is_not_collided_yet = true;
                playeranimoff();
                gamemanager.imgonn();
                gamemanager.GetComponent<canvasmanager>().failed_ad();
                Invoke("collided", 1.5f);

            }

        }
    }

    // after 1.5 seconds it shows the failed pannel
    public void collided()
    {
        this.gamemanager.GetComponent<canvasmanager>().failed();
    }

    public void playeranimoff()
    {
        // Only active children with an Animator are paused; playeranimon, called from
        // resetsettings, repeats the same loop to turn them back on.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                if (transform.GetChild(i).GetComponent<Animator>())
                {
                    transform.GetChild(i).GetComponent<Animator>().enabled = false;
                }
            }
          
           
        }
    }

    public void playeranimon()
    {
        for(int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                if (transform.GetChild(i).GetComponent<Animator>())
                {
                    transform.GetChild(i).GetComponent<Animator>().enabled = true;
                }
            }       
        }
    }
}
