/*
 * Holds an array of player objects; Awake and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class active : MonoBehaviour {

    public GameObject[] player;
    void Awake()
    {
        
    }

    void Update()
    {
    
       
    }
}
