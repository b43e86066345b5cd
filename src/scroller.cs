/*
 * Scrolls the main texture of this object's material vertically while a game runs and no collision
 * has happened, computing offset.y = (Time.time − tm) × stats.speed each frame.
 */
using UnityEngine;

public class scroller : MonoBehaviour

{
    #region Instance Variables
    [HideInInspector]
    public Vector2 offset;
    Renderer quadRenderer;
    public float tm;
    float time;
   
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




    // Use this for initialization
    void Start()
    {
        quadRenderer = GetComponent<Renderer>();

    }

    // Update is called once per frame
    void Update()
    {
        if (stats.is_Game_started && !stats.is_not_collided_yet)
        {
            // Example: tm 2, Time.time 12 and speed 0.12 give offset.y 1.2.
            time = Time.time - tm;
            offset = new Vector2(0, +time * stats.speed);
            // Renderer.material gives this renderer its own material instance, so other objects
            // sharing the asset do not scroll with it.
            quadRenderer.material.mainTextureOffset = offset;
        }
    }

    public void resetoffset(Vector2 off)
    {
        offset = off;
        // Update derives offset from tm, so tm moves to where off falls.
        tm = Time.time - off.y / stats.speed;
    }
}
