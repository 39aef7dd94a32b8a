using System.Collections.Generic;
using UnityEngine;

public class ParallaxController : MonoBehaviour
{
    // Variables to set in the inspector should go here

    public List<GameObject> backgrounds = new List<GameObject>();
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // Collects only direct children, in hierarchy order; deeper descendants are not added, and
        // entries set in the inspector stay ahead of them.
        foreach (Transform child in transform)
        {
            backgrounds.Add(child.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
