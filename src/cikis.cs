using ControlFreak2;
using UnityEngine;

public class cikis : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey stays true every held frame. Quit does nothing in the editor.
        if (CF2Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
