/*
 * Shows one of four scene objects according to the saved ZombieSelect2 preference, activating the
 * matching object and deactivating the other three once in Start.
 */
using UnityEngine;

public class select1 : MonoBehaviour
{
    public GameObject obje1;
    public GameObject obje2;
    public GameObject obje3;
    public GameObject obje4;

    int selectCharacter;
    void Start()
    {

          
       
        // GetInt returns 0 when the key was never saved, so the first object is shown by default.
        selectCharacter = PlayerPrefs.GetInt("ZombieSelect2");

        // A stored value outside 0 to 3 matches no branch, leaving all four objects as they were
        // in the scene.
        if (selectCharacter == 0)
        {
            obje1.SetActive(true);
            obje2.SetActive(false);
            obje3.SetActive(false);
            obje4.SetActive(false);

            
        }

        else if (selectCharacter == 1)
        {
            obje2.SetActive(true);
            obje1.SetActive(false);
            obje3.SetActive(false);
            obje4.SetActive(false);
        }
        else if (selectCharacter == 2)
        {
            obje3.SetActive(true);
            obje1.SetActive(false);
            obje2.SetActive(false);
            obje4.SetActive(false);
        }
        else if (selectCharacter == 3)
        {
            obje4.SetActive(true);
            obje3.SetActive(false);
            obje1.SetActive(false);
            obje2.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
