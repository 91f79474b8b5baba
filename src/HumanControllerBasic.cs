/*
 * Attaches no behavior: both Start and Update are empty.
 */
using UnityEngine;

public class HumanControllerBasic : MonoBehaviour {
   
    void Start()
    {
       
    }

    void Update()
    {
       
    }
   
  
}
