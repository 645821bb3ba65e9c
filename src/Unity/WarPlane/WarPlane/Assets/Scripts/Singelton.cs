/*
 * Keeps the first object with this component across scene loads and destroys any later duplicates.
 */
using UnityEngine;

public class Singelton : MonoBehaviour
{
    void Awake(){
        if(FindObjectsOfType<Singelton>().Length > 1){
            Destroy(gameObject);
        }
        else{
            DontDestroyOnLoad(gameObject);
        }
    }
}
