/*
 * Hides its own GameObject on start once the HaveGetCiri flag has been saved as 1.
 */
using UnityEngine;

public class Ciribtn : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.GetInt("HaveGetCiri", 0) == 1)
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {

    }
}
