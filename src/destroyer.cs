/*
 * Destroys any object on layer 8, 9 or 10 that touches this one, through either a trigger or a
 * physical collision.
 */
using UnityEngine;

public class destroyer : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 8 || other.gameObject.layer == 9 ||other.gameObject.layer ==10)
        {
            Destroy(other.gameObject);
        }
    
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if ((other.gameObject.layer == 8 || other.gameObject.layer == 9 || other.gameObject.layer == 10 ))
        {
            Debug.Log("collided");
           // On a solid collision, the parent is destroyed when there is one, which removes the
           // whole group with it.
           if(other.transform.parent)
                {
                Destroy(other.transform.parent.gameObject);
            }
            else
                Destroy(other.gameObject);

        }

    }
}
