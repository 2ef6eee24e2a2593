/*
 * Drives the player animal from the CFInput buttons: Jump, plus three attacks on Fire1, Fire2 and
 * Fire3. Each attack plays a clip and a sound and holds a static flag for a fixed time, and any
 * active attack flag blocks starting another attack. A jump blocks new jumps until JumpProcess
 * ends. Start copies the damage values into statics for other scripts to read. LevelManager
 * triggers Die through SendMessage; a death costs a life and clears itself after WaitAfterDeath.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public bool isbusy;

    private bool chosenIdle;

    private bool walking;

    private bool turningR;

    private bool turningL;

    private bool jumping;

    private bool jumpingNow;

    /// <summary>
    /// Static and shared: true while the matching attack runs, and cleared by its AttackProcess
    /// coroutine after the attack's time has passed.
    /// </summary>
    public static bool attack;

    public static bool attack2;

    public static bool attack3;

    private bool going;

    private int Power = 50;

    public AnimationClip idleAnimation;

    public bool useIdleAnimation2;

    public AnimationClip idleAnimation2;

    public AnimationClip runAnimation;

    public bool useWalkAnimation;

    public AnimationClip walkAnimation;

    public bool walkIsDefault;

    public float runSpeed = 5f;

    public float walkSpeed = 1f;

    public float jumpSpeed = 7f;

    /// <summary>
    /// Used as a duration in seconds, not a distance: the rise lasts jumpHeight seconds.
    /// </summary>
    public float jumpHeight = 0.5f;

    public float turnAnglePerSec = 80f;

    public AnimationClip jumpAnimation;

    public float delayBeforeJump;

    public AnimationClip dieAnimation;

    public float WaitAfterDeath = 1f;

    public AnimationClip attackAnimation;

    public int damageFromAttack;

    public float timeOfAttack = 1.5f;

    public AudioClip SoundOfAttack;

    public bool useAtack2;

    public AnimationClip attackAnimation2;

    public int damageFromAttack2;

    public float timeOfAttack2 = 2.65f;

    public AudioClip SoundOfAttack2;

    public bool useAtack3;

    public AnimationClip attackAnimation3;

    public int damageFromAttack3;

    public float timeOfAttack3;

    public AudioClip SoundOfAttack3;

    public string goForwardKey = "w";

    public string goBackwardKey = "s";

    public string turnLeftKey = "a";

    public string turnRightKey = "d";

    public string jumpKey = "space";

    public string walk_runChange = "f";

    public string attack1Key = "e";

    public string attack2Key = "r";

    public string attack3Key = "t";

    private bool dead;

    public bool food;

    private LevelManager lvl;

    [HideInInspector]
    public Animation anim;

    public float timeRemaining = 5f;

    /// <summary>
    /// Copied from the Inspector damage fields in Start, and zero until then.
    /// </summary>
    public static int damage1;

    public static int damage2;

    public static int damage3;

    private System.Random randIdle;

    private void Start()
    {
        anim = GetComponent<Animation>();
        food = true;
        isbusy = false;
        damage1 = damageFromAttack;
        damage2 = damageFromAttack2;
        damage3 = damageFromAttack3;
        randIdle = new System.Random();
        if (walkIsDefault)
        {
            walking = true;
        }
    }

    private void Update()
    {
        if (CFInput.GetButton("Fire2") && useAtack2)
        {

        }
        // Input is ignored while dead, until DieAndAgain clears the flag.
        if (!dead)
        {
            if (jumpingNow)
            {
                // Moves up in local space each frame while gravity is off: jumpSpeed 7 over a
                // 0.5-second rise lifts about 3.5 units.
                transform.Translate(0f, jumpSpeed * Time.deltaTime, 0f);
            }
            // GetButton is true on every frame the button is held. JumpProcess sets jumping before
            // its first yield, so the jump does not restart on each frame.
            if (CFInput.GetButton("Jump") && !jumping)
            {
                transform.gameObject.GetComponent<Animation>().clip = jumpAnimation;
                transform.gameObject.GetComponent<Animation>().Play();
                StartCoroutine(JumpProcess());
            }
            if (CFInput.GetButton("Fire1") && !attack && !attack2 && !attack3)
            {
                chosenIdle = false;
                // Rewinds the Lion_Attack_Start state to play forwards from the start, since
                // Animreverse leaves it at speed -1; the Animation must contain a state with that
                // name.
                transform.gameObject.GetComponent<Animation>()["Lion_Attack_Start"].time = 0f;
                transform.gameObject.GetComponent<Animation>()["Lion_Attack_Start"].speed = 1f;
                transform.gameObject.GetComponent<Animation>().clip = attackAnimation;
                transform.gameObject.GetComponent<Animation>().Play();
                StartCoroutine(Animreverse());
                StartCoroutine(AttackProcess());
            }
            if (CFInput.GetButton("Fire2") && !attack && !attack2 && !attack3 && useAtack2)
            {
                chosenIdle = false;
                transform.gameObject.GetComponent<Animation>().clip = attackAnimation2;
                transform.gameObject.GetComponent<Animation>().Play();
                StartCoroutine(AttackProcess2());
            }
            if (CFInput.GetButton("Fire3") && !attack && !attack2 && !attack3 && useAtack3)
            {
                chosenIdle = false;
                transform.gameObject.GetComponent<Animation>().clip = attackAnimation3;
                transform.gameObject.GetComponent<Animation>().Play();
                StartCoroutine(AttackProcess3());
            }
        }
    }

    /// <summary>
    /// Private, but reached by name through SendMessage from LevelManager; the dead check makes
    /// repeat calls do nothing.
    /// </summary>
    private void Die()
    {
        if (!dead)
        {
            dead = true;
            gameObject.GetComponent<Animation>().clip = dieAnimation;
            gameObject.GetComponent<Animation>().wrapMode = WrapMode.Loop;
            gameObject.GetComponent<Animation>().Play();
            // lives is a static on LevelManager, so the count lasts across scene loads.
            LevelManager.lives--;
            StartCoroutine(DieAndAgain());
        }
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
    }

    private IEnumerator Animreverse()
    {
        food = false;
        // Waits for one forward play of the clip, then sets the state to its end with speed -1 so
        // the next Play runs it backwards. food is false during the forward half.
        yield return new WaitForSeconds(transform.gameObject.GetComponent<Animation>()["Lion_Attack_Start"].clip.length);
        transform.gameObject.GetComponent<Animation>()["Lion_Attack_Start"].time = transform.gameObject.GetComponent<Animation>()["Lion_Attack_Start"].clip.length;
        transform.gameObject.GetComponent<Animation>()["Lion_Attack_Start"].speed = -1f;
        transform.gameObject.GetComponent<Animation>().Play();
        food = true;
    }

    private IEnumerator DieAndAgain()
    {
        yield return new WaitForSeconds(WaitAfterDeath);
        gameObject.GetComponent<Animation>().Stop();
        // Restores the static playerH to playerMH before input is accepted again.
        LevelManager.playerH = LevelManager.playerMH;
        dead = false;
        gameObject.GetComponent<Animation>().Stop();
    }

    private IEnumerator JumpProcess()
    {
        jumping = true;
        // The jump runs in steps: wait delayBeforeJump, rise with gravity off for jumpHeight
        // seconds, then fall for twice that. With a delay of 0 and jumpHeight 0.5, the next jump
        // is allowed after 1.5 seconds. This needs a Rigidbody on the object.
        yield return new WaitForSeconds(delayBeforeJump);
        jumpingNow = true;
        GetComponent<Rigidbody>().useGravity = false;
        yield return new WaitForSeconds(jumpHeight);
        GetComponent<Rigidbody>().useGravity = true;
        jumpingNow = false;
        yield return new WaitForSeconds(jumpHeight * 2f);
        jumping = false;
    }

    private IEnumerator AttackProcess()
    {
        // Set before the first yield, so Update sees it on the same frame and does not start a
        // second attack.
        attack = true;
        GetComponent<AudioSource>().clip = SoundOfAttack;
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(timeOfAttack);
        attack = false;
    }

    private IEnumerator AttackProcess2()
    {
        attack2 = true;
        GetComponent<AudioSource>().clip = SoundOfAttack2;
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(timeOfAttack2);
        attack2 = false;
    }

    private IEnumerator AttackProcess3()
    {
        attack3 = true;
        GetComponent<AudioSource>().clip = SoundOfAttack3;
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(timeOfAttack3);
        attack3 = false;
    }
}
