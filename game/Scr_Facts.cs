using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class Scr_Facts : MonoBehaviour {
    public Image img_facts;
    public List<Image> lst_facts_images;
    public int nt_image_index_to_be_loaded;

    // Use this for initialization
    void Start () {
        // The integer overload excludes its upper bound, so the index is always valid. With an
        // empty list it returns 0 and the check below skips it.
        nt_image_index_to_be_loaded = UnityEngine.Random.Range(0, lst_facts_images.Count);
        if (nt_image_index_to_be_loaded < lst_facts_images.Count)
            img_facts.sprite = lst_facts_images[nt_image_index_to_be_loaded].sprite;

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
