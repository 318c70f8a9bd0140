/*
 * Moves a player body through trigger zones and runs a fade, teleport and game-over sequence. Each
 * Update damps the rigidbody's velocity, pins the body at height 4 and caps its speed by the last
 * run zone. In some states it also places CamL and CamR 0.06 apart on either side of the body. For
 * a portal, pillto sets a small positive potalTimer so Update fades potalloadingOBJ in, and potalG
 * teleports a second later to the object pillto1 looked up. EndCount raises endCount, and at 5
 * GameOver loads the "Ready" scene. Banner and interstitial ads run only while the timeStr kept in
 * PlayerPrefs is zero or below.
 */
using UnityEngine;

using GoogleMobileAds.Api;

public class Body : MonoBehaviour
{
    public GameObject CamL;
    public GameObject CamR;
    /// <summary>
    /// Starting height of CamL, read in Start; the cameras are eased back toward it after a dip.
    /// </summary>
    float CamY;

    /// <summary>
    /// Set to 0 inside an M_down zone and 1 after leaving one; at 1 Update eases the cameras toward
    /// CamY every frame until the next M_down.
    /// </summary>
    int downcc = 0;
    /// <summary>
    /// Speed tier from the last run zone: 0 (M_run) caps speed near 1.5, 1 (M_run1) near 2.2.
    /// </summary>
    int speedint = 0;

    public GameObject NP;

    public GameObject potalloadingOBJ;
    public GameObject EndObj;

    GameObject potalTagetOBJ;
    /// <summary>
    /// Portal phase: values in (0,1] fade in, values from 2 to 3 fade out, other values leave both
    /// branches idle.
    /// </summary>
    float potalTimer = 0;
    /// <summary>
    /// Rises by one per EndCount call and decays while between 0 and 5; reaching 5 or more ends the
    /// game.
    /// </summary>
    float endCount = 0;

    /// <summary>
    /// Makes sure GameOver is scheduled only once.
    /// </summary>
    bool endgame = false;

    private BannerView bannerView;
    private InterstitialAd interstitial;

    /// <summary>
    /// Seconds left before ads return, kept in PlayerPrefs and counted down each frame. A missing
    /// key reads as 0, so a first run shows ads.
    /// </summary>
    float timeStr = 0f;

    void Awake()
    {
        timeStr = PlayerPrefs.GetFloat("timeStr");
        // Sound_huh starts muted; only the end countdown raises its volume.
        Sound_huh.audio.volume = 0f;
        if (timeStr <= 0f)
        {
            interstitial = new InterstitialAd("ca-app-pub-0000000000000000/0000000000");
            bannerView =
        new BannerView("ca-app-pub-0000000000000000/1111111111",
                       AdSize.Banner,
                       AdPosition.Bottom);

            // One request is used for both the banner and the interstitial.
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);

            interstitial.LoadAd(request);

            bannerView.Show ();
        }
    }

    public GUIStyle GS;

    void OnGUI()
    {
        if(timeStr <= 0f)
        {
            // The button spans the middle half of the screen width and the bottom quarter of its
            // height.
            if (GUI.Button(new Rect(Screen.width * 0.25f, (Screen.height * 6) / 8, Screen.width / 2, (Screen.height * 2) / 8),
                "Clicking on the ad will not appear for a long time advertising.\n 광고를 클릭하면 오랫동안 광고가 나오지 않습니다.", GS))
            {
                // A press stops ads for 1000 seconds of play and saves that value at once. The
                // interstitial then shows when Random.Range(0,100) gives 0–49, about half of
                // presses.
                timeStr = 1000f;
                PlayerPrefs.SetFloat("timeStr", timeStr);
                int r = Random.Range(0, 100);
                if (r < 50 && interstitial != null)
                {
                    interstitial.Show();
                }
                // The banner hides 5 seconds later, and ADHide also saves the timeStr that has
                // counted down by then.
                Invoke("ADHide", 5f);
            }
        }
    }

    void ADHide()
    {
        PlayerPrefs.SetFloat("timeStr", timeStr);
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    void Start ()
    {
        CamY = CamL.transform.position.y;

    }

	void Update ()
    {
        // Counts down with no floor, so it keeps going negative; in this code only the button
        // press sets it back up.
        timeStr -= Time.deltaTime;

        // Damps velocity by 2% every frame, so the slowdown per second depends on frame rate.
        rigidbody.velocity = rigidbody.velocity * 0.98f;

        // If the cameras have sunk more than 2 below CamY, they are moved over the body and eased
        // upward at rate 10.
        if (CamL.transform.position.y < CamY-2f)
        {
            CamL.transform.position = new Vector3(transform.position.x - 0.03f, Mathf.Lerp(CamL.transform.position.y, CamY, Time.deltaTime*10f), transform.position.z - 0.1f);
            CamR.transform.position = new Vector3(transform.position.x + 0.03f, Mathf.Lerp(CamR.transform.position.y, CamY, Time.deltaTime*10f), transform.position.z - 0.1f);
        }

        // Holds the body at height 4 whatever the physics does.
        transform.position = new Vector3(transform.position.x, 4, transform.position.z);

        // Soft speed cap: above 1.5 in tier 0, or above 2.2 in tier 1, each frame removes a
        // further 5%.
        if(rigidbody.velocity.magnitude > 1.5f && speedint == 0)
        {
            rigidbody.velocity = rigidbody.velocity * 0.95f;
        }
        if (rigidbody.velocity.magnitude > 2.2f && speedint == 1)
        {
            rigidbody.velocity = rigidbody.velocity * 0.95f;
        }

        if (downcc == 1)
        {
            CamL.transform.position = new Vector3(transform.position.x - 0.03f, Mathf.Lerp(CamL.transform.position.y, CamY, Time.deltaTime * 8f), transform.position.z - 0.1f);
            CamR.transform.position = new Vector3(transform.position.x + 0.03f, Mathf.Lerp(CamR.transform.position.y, CamY, Time.deltaTime * 8f), transform.position.z - 0.1f);
        }

        // Fade-in: pillto's p1 (for example 0.1) grows by deltaTime until it passes 1 and is used
        // as the overlay alpha, while movement is almost stopped.
        if (potalTimer > 0f && potalTimer <= 1f)
        {
            potalTimer = potalTimer + Time.deltaTime;
            potalloadingOBJ.renderer.material.color = new Color(potalloadingOBJ.renderer.material.color.r, potalloadingOBJ.renderer.material.color.g, potalloadingOBJ.renderer.material.color.b, potalTimer);
            rigidbody.velocity = rigidbody.velocity * 0.01f;
        }
        // Fade-out after the teleport: alpha falls from 1 to 0 as potalTimer goes from 3 to 2. The
        // timer then rests just under 2, where neither branch runs. The interstitial is tried on
        // the first frame only, while potalTimer is still the 3 that potalG set.
        if(potalTimer >= 2f)
        {
            int r = Random.Range(0, 100);
            if (potalTimer == 3f && r < 50 && timeStr <= 0f && interstitial != null)
            {
                interstitial.Show();
            }
            potalTimer = potalTimer - Time.deltaTime;
            rigidbody.velocity = rigidbody.velocity * 0.01f;
            potalloadingOBJ.renderer.material.color = new Color(potalloadingOBJ.renderer.material.color.r, potalloadingOBJ.renderer.material.color.g, potalloadingOBJ.renderer.material.color.b, potalTimer - 2f);
        }

        // Overlay alpha is endCount/5, so an endCount of 2 gives 0.4.
        EndObj.renderer.material.color = new Color(255, 0, 0, endCount/5f);
        if(endCount > 0f && endCount < 5f)
        {
            // Decay is slow: one point takes 10 seconds to drain, and the sound volume follows the
            // overlay alpha.
            endCount = endCount - Time.deltaTime / 10f;
            Sound_huh.audio.volume = endCount / 5f;
            
        }

        if (endCount >= 5f && !endgame)
        {
            endgame = true;
            Invoke("GameOver", 1);
        }
	}
    
    void potalG()
    {
        // Runs one second after pillto, teleporting to the object pillto1 found; the value 3
        // starts the fade-out branch in Update.
        potalTimer = 3f;
        transform.position = potalTagetOBJ.transform.position;
    }

    /// <summary>
    /// The fade-in branch runs only if p1 is in (0,1]; the teleport follows a second later.
    /// </summary>
    void pillto(float p1)
    {
        Invoke("potalG", 1);
        potalTimer = p1; 
    }

    void pillto1(string p2)
    {
        // Finds the portal target by name; potalG uses it when it fires.
        potalTagetOBJ = GameObject.Find(p2);
    }

    void EndCount()
    {
        endCount = endCount + 1f;
    }

    void GameOver()
    {
        // Loads the Ready scene, then starts a portal fade-in with 0.1.
        Application.LoadLevel("Ready");
        pillto(0.1f);
    }

    public GameObject Sound_huh;
    public AudioClip walk;
    void OnTriggerEnter(Collider other)
    {
        // A footstep sound plays once on entering a fast-run zone.
        if (other.gameObject.name == "M_run1")
        {
            audio.PlayOneShot(walk);

        }
    }

    /// <summary>
    /// Applies each zone's effect on every physics step the body stays inside, chosen by zone name.
    /// Forces are scaled by deltaTime; for example, M_run adds forward force of 80 times deltaTime
    /// per call.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "M_run")
        {
            speedint = 0;
            rigidbody.AddForce(transform.forward * Time.deltaTime * 80f);
            rigidbody.velocity = rigidbody.velocity * 0.98f;
        }
        if (other.gameObject.name == "M_run1")
        {
            speedint = 1;
            rigidbody.AddForce(transform.forward * Time.deltaTime * 150f);
            rigidbody.velocity = rigidbody.velocity * 0.98f;
        }

        if (other.gameObject.name == "M_right")
        {
            rigidbody.velocity = rigidbody.velocity * 0.98f;
            rigidbody.AddForce(transform.forward * Time.deltaTime * 30f);
            rigidbody.AddForce(transform.right * Time.deltaTime * 40f);
        }
        if (other.gameObject.name == "M_left")
        {
            rigidbody.velocity = rigidbody.velocity * 0.98f;
            rigidbody.AddForce(transform.forward * Time.deltaTime * 30f);
            rigidbody.AddForce(transform.right * Time.deltaTime * -40f);
        }
        if (other.gameObject.name == "M_right1")
        {
            // Turns right by 100 degrees per second; M_left1 turns left by the same rate.
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + Time.deltaTime * 100f, transform.localEulerAngles.z);
        }
        if (other.gameObject.name == "M_left1")
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - Time.deltaTime * 100f, transform.localEulerAngles.z);
        }
        
        // Crouch zone: pushes the body backward and eases both cameras down toward height 3.3.
        if (other.gameObject.name == "M_down")
        {
            downcc = 0;
            rigidbody.AddForce(transform.forward * Time.deltaTime * -30f);
            CamL.transform.position = new Vector3(transform.position.x - 0.03f, Mathf.Lerp(CamL.transform.position.y, 3.3f, Time.deltaTime * 7f), transform.position.z - 0.1f);
            CamR.transform.position = new Vector3(transform.position.x + 0.03f, Mathf.Lerp(CamR.transform.position.y, 3.3f, Time.deltaTime * 7f), transform.position.z - 0.1f);
        }

        if (other.gameObject.name == "ComAtk00")
        {
            // Removes 10% of velocity on each step inside this zone.
            rigidbody.velocity = rigidbody.velocity * 0.9f;
        }

    }

    void OnTriggerExit(Collider other)
    {
        // Leaving M_down lets Update raise the cameras again and saves the ad timer.
        if (other.gameObject.name == "M_down")
        {
            downcc = 1;
            PlayerPrefs.SetFloat("timeStr", timeStr);
        }        
    }
}
