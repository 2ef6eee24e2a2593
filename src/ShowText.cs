/*
 * When a Player-tagged collider enters this trigger, turns on the renderers of go_Show and turns
 * off those of go_Hide; the objects stay active, and each one needs a Renderer.
 */
using UnityEngine;

public class ShowText : MonoBehaviour
{
    public GameObject[] go_Show;

    public GameObject[] go_Hide;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            foreach (GameObject shown in go_Show)
            {
                shown.GetComponent<Renderer>().enabled = true;
            }
            foreach (GameObject hidden in go_Hide)
            {
                hidden.GetComponent<Renderer>().enabled = false;
            }
        }
    }
}
