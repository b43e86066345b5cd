/*
 * Drives the game's UI flow: a menu canvas instantiated from a prefab, plus exit, pause and failed
 * panels created on demand and parented under a canvas. Each popup sets stats.is_popup_showing, so
 * the Android back-key check in Update does nothing while one is open; otherwise back pauses a
 * running game or opens the exit panel on the menu. Button callbacks are wired in code after each
 * instantiate, and panels are later found by their "(Clone)" names to be destroyed. Starting,
 * stopping and resetting play go through the Gamemanager on the same object, and ConsoliAds
 * interstitials are shown at several transitions.
 */
using UnityEngine;
using UnityEngine.UI;

public class canvasmanager : MonoBehaviour
{

    public Button pausebtn;
    public GameObject maincanvas;
    public GameObject pref_menucanvas;
    public GameObject pref_panlexit;
    public GameObject pref_pnlpause;
    public GameObject pref_pnlfailed;
    private GameObject menucanvas;
    private GameObject exitpnl;
    private GameObject pausepnl;
    private GameObject failedpnl;

    /// <summary>
    /// Subject and body are what menu_share sends; the body embeds the package name in a store
    /// link.
    /// </summary>
    private string subject = ids.GAME_FULLNAME;
    

    private string body = "PLAY THIS AWESOME GAME. GET IT ON THE PLAYSTORE AT LINK https://play.google.com/store/apps/details?id=" + ids.PACKAGE_NAME; 

    // Use this for initialization
    void Start()
    {
        inst_meuncanv();
    }

    // Update is called once per frame
    void Update()
    {
        // Check if Back is pressed
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            
            // Input.GetKey stays true while the key is held, so this flag is what stops a held
            // back key from opening a new popup every frame.
            if (stats.is_popup_showing == false)
            {
                if (stats.is_Game_started)
                {
                    pause();
                }
                else
                {
                 
                    menu_exit();
                }
            }
        }
    }

    public void inst_meuncanv()
    {
        menucanvas = Instantiate(pref_menucanvas, Vector3.zero, Quaternion.identity);
        // Buttons are looked up by name under the menu canvas's first child, so the prefab must
        // keep these child names.
        menucanvas.transform.GetChild(0).transform.Find("play").GetComponent<Button>().onClick.AddListener(()=>menu_play());
        menucanvas.transform.GetChild(0).transform.Find("exit").GetComponent<Button>().onClick.AddListener(() => menu_exit());
        menucanvas.transform.GetChild(0).transform.Find("rateus").GetComponent<Button>().onClick.AddListener(() => menu_rateus());
        menucanvas.transform.GetChild(0).transform.Find("share").GetComponent<Button>().onClick.AddListener(() => menu_share());
        menucanvas.transform.GetChild(0).transform.Find("more").GetComponent<Button>().onClick.AddListener(() => menu_more());
    }

    public void menu_play()
    {
        ConsoliAds.Instance.ShowInterstitial(0);

        pausebtn.interactable = true;
        // The menu canvas goes away after a one-second delay, while startgame runs at once.
        Destroy(menucanvas,1f);

        GetComponent<Gamemanager>().startgame();
    }

    public void menu_exit()
    {


        ConsoliAds.Instance.ShowInterstitial(1);

        exitpnl = Instantiate(pref_panlexit, Vector3.zero, Quaternion.identity);
        stats.is_popup_showing = true;
        exitpnl.transform.Find("no").GetComponent<Button>().onClick.AddListener(() => exitno());
        exitpnl.transform.Find("yes").GetComponent<Button>().onClick.AddListener(() => exityes());

        // The exit panel is parented to the menu canvas, which is where exitno searches for it;
        // zeroing both offsets stretches it to fill its parent.
        exitpnl.transform.SetParent(menucanvas.transform);
        exitpnl.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        exitpnl.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
    }
    public void exitno()
    {
        // Unity names an instantiated prefab after the asset plus "(Clone)", so this only matches
        // if the prefab is named exitpnl.
        Destroy(menucanvas.transform.Find("exitpnl(Clone)").gameObject);
        stats.is_popup_showing = false;

    }

    public void exityes()
    {
        Application.Quit();

    }

    public void pause()
    {


        ConsoliAds.Instance.ShowInterstitial(2);

        stats.is_popup_showing = true;
        pausebtn.interactable = false;
        pausepnl = Instantiate(pref_pnlpause, Vector3.zero, Quaternion.identity);
        pausepnl.transform.Find("home").GetComponent<Button>().onClick.AddListener(() => pausetomenu());
        pausepnl.transform.Find("resume").GetComponent<Button>().onClick.AddListener(() => pauseresume());

        pausepnl.transform.SetParent(maincanvas.transform);
        pausepnl.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        pausepnl.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);

        // A timeScale of 0 freezes time-scaled movement and timers; pauseresume, pausetomenu,
        // failed_menu and failed_restart each set it back to 1.
        Time.timeScale = 0f;
    }
    public void pauseresume()
    {
        stats.is_popup_showing = false;
        Time.timeScale = 1f;
        pausebtn.interactable = true;
        Destroy(maincanvas.transform.Find("pausepnl(Clone)").gameObject);
    }
    public void pausetomenu()
    {
        ConsoliAds.Instance.ShowInterstitial(3);

       stats.is_popup_showing = false;
        pausebtn.interactable = true;
        // A new menu canvas is built because menu_play destroyed the previous one.
        inst_meuncanv();
        Destroy(maincanvas.transform.Find("pausepnl(Clone)").gameObject);
        GetComponent<Gamemanager>().stopgame();
        GetComponent<Gamemanager>().resetsettings();
        Time.timeScale = 1f;
    }

    public void failed()
    {
        
        // Turns off the two overlay images that imgonn showed at the collision and keeps the pause
        // button disabled until failed_restart or a later menu_play enables it.
        GetComponent<Gamemanager>().imgoff();
        pausebtn.interactable = false;
        stats.is_popup_showing = true;
        failedpnl = Instantiate(pref_pnlfailed, Vector3.zero, Quaternion.identity);
        GetComponent<Gamemanager>().stopgame();
        failedpnl.transform.Find("home").GetComponent<Button>().onClick.AddListener(() => failed_menu());
        failedpnl.transform.Find("restart").GetComponent<Button>().onClick.AddListener(() => failed_restart());

        failedpnl.transform.SetParent(maincanvas.transform);
        failedpnl.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        failedpnl.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
    }

    public void failed_menu()
    {
        stats.is_popup_showing = false;
        inst_meuncanv();
        // stopgame already ran in failed and runs again here before the reset.
        Destroy(maincanvas.transform.Find("failedpnl(Clone)").gameObject);

        GetComponent<Gamemanager>().stopgame();
        GetComponent<Gamemanager>().resetsettings();
        Time.timeScale = 1f;
    }

    public void failed_restart()
    {


        ConsoliAds.Instance.ShowInterstitial(5);

        stats.is_popup_showing = false;
        pausebtn.interactable = true;
        Destroy(maincanvas.transform.Find("failedpnl(Clone)").gameObject);
        // resetsettings runs before startgame so speed, player position and score are cleared for
        // the new run.
        GetComponent<Gamemanager>().resetsettings();
        GetComponent<Gamemanager>().startgame();
       
      Time.timeScale = 1f;
    }

    public void menu_more()
    {
        Application.OpenURL(ids.MORE_APPS_URL);
    }

    public void menu_share()
    {

        // Builds an Android ACTION_SEND intent carrying subject and body as plain text and starts
        // it from Unity's current activity; this uses the Android Java bridge, so it only works in
        // an Android build.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);

    }

    public void menu_rateus()
    {
        Application.OpenURL("market://details?id=" + ids.PACKAGE_NAME);
    }

    public void failed_ad()
    {

        // Called by playercontroller on a losing contact, before the failed panel appears 1.5
        // seconds later.
        ConsoliAds.Instance.ShowInterstitial(4);
    }
}
