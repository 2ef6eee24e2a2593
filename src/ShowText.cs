using UnityEngine;

public class ShowText : MonoBehaviour
{
    public GameObject[] go_Show;

    public GameObject[] go_Hide;

    /// <summary>
    /// Only the Player tag triggers this. Every listed object needs a Renderer or it throws.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject[] array = go_Show;
            foreach (GameObject gameObject in array)
            {
                gameObject.GetComponent<Renderer>().enabled = true;
            }
            GameObject[] array2 = go_Hide;
            foreach (GameObject gameObject2 in array2)
            {
                gameObject2.GetComponent<Renderer>().enabled = false;
            }
        }
    }
}
