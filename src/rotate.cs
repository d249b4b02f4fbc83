using UnityEngine;

public class rotate : MonoBehaviour
{
    int dondur = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The flag limits the half turn to the first Update only.
        if (dondur == 0)
        {
            this.transform.Rotate(new Vector3(0f, 180f, 0f));
            dondur = 1;
        }
        
    }
}
