/*
 * Holds the run's score and switches play on and off. startgame activates the player and ground,
 * sets stats.is_Game_started and asks the sibling spawnmanager to spawn; stopgame reverses the
 * activation. resetsettings runs between runs to restore speed and position, clear the collision
 * flag and fold the finished run's points into the high score and running total kept in
 * PlayerPrefs. Tutorial and overlay images are toggled by coroutines and by imgonn/imgoff, which
 * playercontroller and canvasmanager call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gamemanager : MonoBehaviour {

    public GameObject player;
    public GameObject ground;
    public Text pointstxt;
    public int points;
    int ttlscore;
    int highest_score;
    public GameObject taturial;
    public GameObject taturial2;
    public GameObject smackimg;
    public GameObject plyarheadrotatng_image;
    public bool stared=true;

	// Use this for initialization
	void Start () {
        // GetInt returns 0 for a missing key, so a first launch starts with zero high and total
        // scores.
        highest_score = PlayerPrefs.GetInt("highest_score");
        ttlscore = PlayerPrefs.GetInt("ttlscore");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void taturialfaceon()
    {
        StartCoroutine(secondtat());
    }

    IEnumerator secondtat()
    {
        
        taturial2.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        taturial2.gameObject.SetActive(false);
    }
    
    public void startgame()
    {
        if (stats.is_taturial_seen==false)
        {
            
            StartCoroutine(I_taturial());
           
        }
        Debug.Log("start game");
        player.gameObject.SetActive(true);
        ground.gameObject.SetActive(true);
        stats.is_Game_started = true;
        GetComponent<spawnmanager>().quadchanging = false;
        if (stats.is_Game_started )
        {
            
            // stared starts true and this class only ever clears it, so spawning is started on the
            // first startgame only and later calls skip this block.
            if (stared == true)
            {
               
                GetComponent<spawnmanager>().m_spawn();
                // Invoke runs on the spawnmanager, so the CancelInvoke calls in this class do not
                // cancel this delayed m_spawnface.
                GetComponent<spawnmanager>().Invoke("m_spawnface", 3);
                stared = false;
            }
        }

    }

    public void stopgame()
    {
        player.gameObject.SetActive(false);
        ground.gameObject.SetActive(false);
        stats.is_Game_started = false;
        CancelInvoke();


    }


    /// <summary>
    /// Adds to the running score and refreshes the label; playercontroller passes 10 per matching
    /// animal.
    /// </summary>
    public void set_points(int pts)
    {
        points = points + pts;
        pointstxt.text = points.ToString();
    }


    public void resetsettings()
    {
        //reseting values for next play
        stats.speed = 0.12f;
        player.transform.position = new Vector3(0, 0.7f, 0);
        GetComponent<spawnmanager>().reset_resethurdls();

        StartCoroutine(resetbool());
      
        // Clearing this flag lets godown and scroller move again.
        stats.is_not_collided_yet = false;
        player.GetComponent<playercontroller>().playeranimon();
        //stopped any methods which is invoked
        CancelInvoke();
                      
        pointstxt.text = 0.ToString();
       

        
            //setting highest score
            if (points > highest_score)
            {
                PlayerPrefs.SetInt("highest_score", points);
                highest_score = points;

            }
            //setting total points
            ttlscore = points + ttlscore;
            PlayerPrefs.SetInt("ttlscore", ttlscore);

            //resetting points to 0
            points = 0;
       

    }

    IEnumerator resetbool()
    {
        yield return new WaitForSeconds(.5f);
        stats.reset = false;
    }
    IEnumerator I_taturial()
    {
        yield return new WaitForSeconds(2f);
        taturial.gameObject.SetActive(true);
        yield return new WaitForSeconds(4f);
        taturial.gameObject.SetActive(false);
        // The tutorial counts as seen only after its 2-second delay and 4 seconds on screen.
        stats.is_taturial_seen = true;
    }

    public void imgonn()
    {
        smackimg.gameObject.SetActive(true);
        plyarheadrotatng_image.gameObject.SetActive(true);
    }

    public void imgoff()
    {
        smackimg.gameObject.SetActive(false);
        plyarheadrotatng_image.gameObject.SetActive(false);
    }
}
