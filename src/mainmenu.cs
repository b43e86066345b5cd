/*
 * Initializes the ConsoliAds SDK and fills the menu's two labels with the total and highest scores
 * that Gamemanager stores in PlayerPrefs under "ttlscore" and "highest_score".
 */
using UnityEngine;
using UnityEngine.UI;


public class mainmenu : MonoBehaviour
{
    #region Instance Variables
    public Text totlescore_txt;
    public Text Highest_score;
    #endregion
    #region Static and Constant Variables
    #endregion

    #region Instance Properties

    #endregion

    #region Static and Constant Properties

    #endregion

    #region Constructors

    #endregion


    #region Instance Methods
    



    #endregion


    #region Static and Constant Methods

    #endregion

    #region Hide/Show Instance variables

    #endregion

    #region Hide/Show Callback Methods

    #endregion

    #region Nested Classes

    #endregion


    // Use this for initialization
    void Start()
    {
        ConsoliAds.Instance.initialize(true);
       
        // Both values show 0 when the keys have never been written.
        totlescore_txt.text = PlayerPrefs.GetInt("ttlscore").ToString();

        Highest_score.text = PlayerPrefs.GetInt("highest_score").ToString();

    }

    // Update is called once per frame
    void Update()
    {

    }
}
