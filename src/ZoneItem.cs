/*
 * Holds a label and a list of GameObjects for a zone; Start and Update do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZoneItem : MonoBehaviour
{
   public string ZoneLabel; 
   public List<GameObject> ZoneChildren=new List<GameObject>();
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
