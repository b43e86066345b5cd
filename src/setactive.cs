/*
 * Switches its own object off 0.4 seconds after each time it is enabled, so enabling it shows it
 * only briefly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class setactive : MonoBehaviour {

    void OnEnable()
    {
        StartCoroutine(hidelater());
    }
    IEnumerator hidelater()
    {
        yield return new WaitForSeconds(.4f);
        this.gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update () {
		
	}
}
