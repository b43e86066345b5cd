/*
 * Shows the attached Image at full opacity each time the object is enabled, holds it for four
 * seconds, fades it out over two seconds and then deactivates the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class loadingpaneloff : MonoBehaviour
{
    #region Instance Variables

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
    void OnEnable()
    {
        // A second enable shows it again after the last fade.
        GetComponent<Image>().CrossFadeAlpha(1, 0, false);
        StartCoroutine(fadeout());
    }
    IEnumerator fadeout()
    {


        yield return new WaitForSeconds(4);
        // CrossFadeAlpha only changes the drawn alpha, so the object is switched off after the
        // fade to actually hide it.
        GetComponent<Image>().CrossFadeAlpha(0, 2, false);
        yield return new WaitForSeconds(2);
        gameObject.SetActive(false);

    }
    #endregion


    #region Static and Constant Methods

    #endregion

    #region Hide/Show Instance variables

    #endregion

    #region Hide/Show Callback Methods

    #endregion
    void Update()
    {

    }

}
