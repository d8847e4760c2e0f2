/*
 * Player controller. Each physics step reads movement and aim from both the on-screen virtual
 * input and the regular Input axes, moves the player relative to the camera and turns it toward
 * the aim direction. While aim is held, it fires through the shot component at most every 0.4
 * seconds. An enemy trigger costs a life point, removes a heart icon and locks movement briefly.
 * Typhoon shows an effect for 0.8 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerMovement : MonoBehaviour
{
    Animator anim;
    Rigidbody rb;
    shot BallThrow;

    public float movecof = 0.75f;

    private bool shotable = true;
    private bool Dying = false;
    private bool Damageing = false;

    /// <summary>
    /// Static so GM can read it for the game-over check. Start resets it to 5 each scene.
    /// </summary>
    public static int LifePoint = 5;
    public GameObject[] Hearts = new GameObject[3];
    GameObject DamageSE;
    GameObject DeathFooSE;
    public GameObject Heart;
    GameObject HP;

    public bool typhooning;
    public GameObject TyphoonEffect;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        shotable = true;
        BallThrow = GetComponent<shot>();
        anim = GetComponent<Animator>();
        anim.SetLayerWeight(1, 1);

        DamageSE = GameObject.FindGameObjectWithTag("DamageSE");
        DeathFooSE = GameObject.FindGameObjectWithTag("DeathSE");

        HP = GameObject.FindGameObjectWithTag("HPGage");
        LifePoint = 5;
        // One heart icon per life point, parented to the HP gauge. A hit destroys
        // Hearts[LifePoint] after decrementing, so 5 becomes 4 and removes Hearts[4]; icons go
        // from last to first.
        for (int i = 0; i < LifePoint; i++)
        {
            Hearts[i] = Instantiate(Heart);
            Hearts[i].transform.SetParent(HP.transform, false);

        }
    }

    void FixedUpdate()
    {
        float HorizontalPC = CrossPlatformInputManager.GetAxisRaw("Horizontal");
        float VerticalPC = CrossPlatformInputManager.GetAxisRaw("Vertical");
        float HorizontalCH = Input.GetAxis("Horizontal");
        float VerticalCH = Input.GetAxis("Vertical");

        float RotateHorizontalPC = CrossPlatformInputManager.GetAxisRaw("RotateHorizontal");
        float RotateVerticalPC = CrossPlatformInputManager.GetAxisRaw("RotateVertical");
        float RotateHorizontalCH = Input.GetAxis("RotateHorizontal");
        float RotateVerticalCH = Input.GetAxis("RotateVertical");
        //回復中は動けない
        if (!Damageing)
        {
            // The sources are crossed when summed: MoveFooChan's horizontal receives the virtual
            // vertical plus the Input horizontal, and likewise for the other axis and for
            // Rotating.
            MoveFooChan(VerticalPC + HorizontalCH, HorizontalPC + VerticalCH);
            Rotating(RotateVerticalPC + RotateHorizontalCH, RotateHorizontalPC + RotateVerticalCH);
        }
    }

    void MoveFooChan(float horizontal, float vertical)
    {
        // Diagonal input above 0.3 on both axes uses 0.4 instead of 0.6. Full diagonal (1, 1)
        // gives about 1.414 × 50 × 0.4 ≈ 28.3, close to 30 for a straight push.
        if (Mathf.Abs(horizontal) > 0.3 && Mathf.Abs(vertical) > 0.3)
        {
            movecof = 0.4f;
        }
        else
        {
            movecof = 0.6f;
        }

        // The camera's forward is flattened to the ground plane and renormalised, so a tilted
        // camera neither slows forward motion nor pushes the player vertically.
        Vector3 camForward = Vector3.Scale(Camera.main.transform.forward, new Vector3(1f, 0f, 1f)).normalized;
        Vector3 m_Move = camForward * vertical + Camera.main.transform.right * horizontal;

        // Only horizontal velocity is replaced each step; the current y velocity is kept so
        // gravity still acts.
        rb.velocity = m_Move * 50.0f * (movecof) + new Vector3(0, rb.velocity.y, 0);
        
        if (horizontal != 0f || vertical != 0f)
        {
            anim.SetFloat("Speed", Mathf.Abs(horizontal) + Mathf.Abs(vertical));
        }
        else
        {
            anim.SetFloat("Speed", 0f);
        }
    }

    public void Typhoon()
    {
        // typhooning blocks a restart until DestroyEff clears it 0.8 seconds later.
        if(!typhooning)
        {
            typhooning = true;
            anim.SetBool("Typhoon", true);
            TyphoonEffect.SetActive(true);
            StartCoroutine("DestroyEff");
        }
    }

    IEnumerator DestroyEff()
    {
        yield return new WaitForSeconds(0.8f);
        TyphoonEffect.SetActive(false);
        typhooning = false;
        anim.SetBool("Typhoon", false);
    }

    void Rotating(float horizontal, float vertical)
    {
        Vector3 camForward2 = Vector3.Scale(Camera.main.transform.forward, new Vector3(1f, 0f, 1f)).normalized;
        Vector3 m_Move2 = camForward2 * vertical + Camera.main.transform.right * horizontal;

        // LookRotation of a zero vector is skipped, so the player keeps its last facing when the
        // aim input is released.
        if (m_Move2 != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(m_Move2);
        }

        if (horizontal != 0f || vertical != 0f)
        {
            anim.SetBool("ShotBool", true);

            // shotable limits firing to one ball per 0.4 seconds while aim is held; WateShot sets
            // it back.
            if (shotable)
            {
                shotable = false;
                StartCoroutine(WateShot());
                BallThrow.Shot();
            }
        }
        else
        {
            anim.SetBool("ShotBool", false);
        }
    }

    IEnumerator WateShot()
    {
        yield return new WaitForSeconds(.4f);
        shotable = true;
    }

    private void OnTriggerEnter(Collider col)
    {
        // After a hit, Damageing makes the player immune and unable to move for 0.4 seconds. Dying
        // ignores all later hits.
        if (!Dying && col.gameObject.CompareTag("Enemy") && !Damageing)
        {
            anim.SetBool("Damage", true);
            Damageing = true;
            // No life is lost once BossHP is 0, so a boss kill cannot turn into a game over. On
            // other stages BossHP stays at 30, so the check always passes.
            if (LifePoint > 0 && BossEnemy.BossHP > 0)
            {
                LifePoint--;
                Destroy(Hearts[LifePoint]);
                DamageSE.GetComponent<AudioSource>().Play();
            }
            StartCoroutine("Damage");
            // Damage still runs for the fatal hit, so Damageing is cleared after 0.4 seconds even
            // while dying.
            if (LifePoint <= 0)
            {
                DeathFooSE.GetComponent<AudioSource>().Play();
                Dying = true;
                anim.SetBool("Die", true);
            }
        }
    }

    IEnumerator Damage()
    {
        yield return new WaitForSeconds(.4f);
        anim.SetBool("Damage", false);
        Damageing = false;
    }
}
