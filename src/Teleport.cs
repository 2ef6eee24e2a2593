/*
 * When a Player-tagged collider enters, acts on TeleportTo: it loads another scene, moves the
 * player to fixed coordinates or to an offset from another object, or opens a web address. The
 * three modes that stay in the scene play TeleportationSound through this object's AudioSource,
 * which must exist.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public enum TeleportTarget
    {
        AnotherScene = 0,
        AnotherPlace = 1,
        AnotherObject = 2,
        OpenURL = 3,
    }

    public TeleportTarget TeleportTo;

    public string AnotherSceneName;

    public Vector3 AnotherPlaceCoordinates;

    public GameObject AnotherObject;

    public Vector3 OffsetAboutObject;

    public bool EnablePlayerRotation;

    public Vector3 PlayerRotation;

    public AudioClip TeleportationSound;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (TeleportTo == TeleportTarget.AnotherScene)
            {
                // Loads the scene by name with no sound; the name must be listed in the build
                // settings.
                Application.LoadLevel(AnotherSceneName);
            }
            else if (TeleportTo == TeleportTarget.AnotherPlace)
            {
                GetComponent<AudioSource>().clip = TeleportationSound;
                GetComponent<AudioSource>().Play();
                other.gameObject.transform.position = AnotherPlaceCoordinates;
                if (EnablePlayerRotation)
                {
                    // Sets the rotation as absolute Euler angles rather than adding them to the
                    // current facing.
                    other.gameObject.transform.eulerAngles = PlayerRotation;
                }
            }
            else if (TeleportTo == TeleportTarget.AnotherObject)
            {
                GetComponent<AudioSource>().clip = TeleportationSound;
                GetComponent<AudioSource>().Play();
                // Target position plus offset on each axis: an object at (10, 0, 5) with offset
                // (0, 2, 0) puts the player at (10, 2, 5).
                other.gameObject.transform.position = new Vector3(AnotherObject.transform.position.x + OffsetAboutObject.x, AnotherObject.transform.position.y + OffsetAboutObject.y, AnotherObject.transform.position.z + OffsetAboutObject.z);
                if (EnablePlayerRotation)
                {
                    other.gameObject.transform.eulerAngles = PlayerRotation;
                }
            }
            else if (TeleportTo == TeleportTarget.OpenURL)
            {
                GetComponent<AudioSource>().clip = TeleportationSound;
                GetComponent<AudioSource>().Play();
                // Opens a fixed address, and the player is not moved.
                Application.OpenURL("http://www.youtube.com/watch?v=p-RJyl2AxCU");
            }
        }
    }
}
