/*
 * Cycles through a fixed array of sprite objects so that one at a time has its SpriteRenderer
 * enabled, and records which one in on_animal_index. Start hides them all and shows the first.
 * changeanimal turns on the partical object and advances to the next sprite, wrapping from the
 * last back to index 0. It then maps the new index to a stats.currentanimalstat value stored in
 * stats.currentanimal_obj.
 */
using UnityEngine;

public class animalchange : MonoBehaviour {

    public GameObject partical;
    public GameObject[] animalsmodal;
    public int on_animal_index;

    // Use this for initialization
    void Start ()
    {
        Debug.Log("length of anima :" + animalsmodal.Length);
        for (int i = 0; i < animalsmodal.Length; i++)
        {
            animalsmodal[i].GetComponent<SpriteRenderer>().enabled = false;
        }
        animalsmodal[0].GetComponent<SpriteRenderer>().enabled = true;
        on_animal_index = 0;
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void changeanimal()
    {
            partical.gameObject.SetActive(true);
        // Wrap case: with four entries, index 3 hides entry 3, shows entry 0 and resets the index
        // to 0.
        if(on_animal_index == animalsmodal.Length -1)
        {
            animalsmodal[on_animal_index].GetComponent<SpriteRenderer>().enabled=false;
            animalsmodal[0].GetComponent<SpriteRenderer>().enabled = true;
            on_animal_index = 0;
        }
        else
        {
            animalsmodal[on_animal_index + 1].GetComponent<SpriteRenderer>().enabled = true;
            animalsmodal[on_animal_index].GetComponent<SpriteRenderer>().enabled = false;
            on_animal_index++;
        }
        // Only indices 0 to 3 are mapped, so with more than four entries a higher index leaves
        // stats.currentanimal_obj unchanged.
        switch (on_animal_index)
        {
            case 0:
                stats.currentanimal_obj = stats.currentanimalstat.lion;
                break;
            case 1:
                stats.currentanimal_obj = stats.currentanimalstat.dog;
                break;
            case 2:
                stats.currentanimal_obj = stats.currentanimalstat.cheetah;
                break;
            case 3:
                stats.currentanimal_obj = stats.currentanimalstat.cat;
                break;
        }

    }
}
