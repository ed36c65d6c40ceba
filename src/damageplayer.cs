/*
 * Holds the player's health and the fail-and-revive flow. hiting lowers health and the bar. The
 * first time health reaches zero it shows the video panel and an interstitial, then pauses time.
 * grant_reward_ revives a dead player. failedLevelNow ends the run: it stops controls, spawners
 * and followers, removes enemies, flings and explodes the vehicle, reports to Gamemanager and
 * destroys the player. Touching an object tagged "enemey" sets a flag, and after over 1 s Update
 * sets RoadMOvment's maxspeed to 80.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class damageplayer : MonoBehaviour
{
    private bool hasShownAdOneTime;
    private float nextFire;
    public bool enemeyfire;
    public float health = 100;
    public float fireRate = 0.3f;
    public GameObject explosion;
    private AdsManager rewardedAds = new AdsManager();
    private GoogleMobileAdsDemoScript interstitialAds = new GoogleMobileAdsDemoScript();
    public static damageplayer instance = null;
    public bool takar;
    public float timer;
    public Image healthbar;
    public GameObject vehicle;
    public Vector3 torque;
    public Rigidbody rg;
    public AudioSource bgmusic;
    public GameObject sparkparticle;
    public GameObject videoPanel;
    public GameObject  videofound;

    public GameObject[] particlepoint;

    public bool rightcollison;
    public bool leftcollision;
   
    // Start is called before the first frame update
    void Start()
    {
        rg = GetComponent<Rigidbody>();
        // isOnce is static, so clearing it here lets each new player fail again.
        isOnce = false;
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        // While either flag is set, one spark is spawned every frame at that side's point.
        if(rightcollison)
        {
            GameObject particle = Instantiate(sparkparticle, particlepoint[0].transform.position, Quaternion.identity);
            
            particle.transform.position = new Vector3(particle.transform.position.x, particle.transform.position.y, particle.transform.position.z);
        }
        if(leftcollision)
        {
            GameObject particle = Instantiate(sparkparticle, particlepoint[1].transform.position, Quaternion.identity);
            
            particle.transform.position = new Vector3(particle.transform.position.x, particle.transform.position.y, particle.transform.position.z);
        }
        if (takar ==true)
        {
            timer = timer + Time.deltaTime;
            // Example: after an enemy hit, once more than 1 s has built up, the speed cap becomes
            // 80 and the flag clears.
            if(timer>1)
            {
                FindObjectOfType<RoadMOvment>().maxspeed = 80;
                timer = 0f;
                takar = false;
            }
        }
    }

    public void showInterstitialAd()
    {
        Debug.Log("SHOW AD XXX");
    }


    private void Interstitial_OnAdClosed(object sender, EventArgs e)
    {
        
    }
	
   public static bool isOnce;
    public void  hiting(float damage)
    {
        
        health -= damage;
        // The bar loses damage/100, so 100 health fills it. Example: 25 damage leaves 75 health
        // and removes a quarter of the bar.
        healthbar.fillAmount -= damage/100;
        #region for failed
        // isOnce stops later hits from showing the panel again. timeScale 0 freezes scaled time
        // and physics until something restores it.
        if(health <= 0 && isOnce == false)
        {
            videoPanel.gameObject.SetActive(true);
            interstitialAds.ShowIntersitial();
            isOnce = true;
            Time.timeScale = 0f;
            
        }

        #endregion
    }

    IEnumerator waitads()
    {
        yield return new WaitForSeconds(2f);
       
    }
    
    private void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag =="enemey")
        {
            takar = true;
        }

        
    }
    private void OnCollisionExit(Collision col)
    {

       
    }
    

    public void destroyplayer()
    {
        // Frees the rigidbody so the impulse can tumble it.
        rg.constraints = RigidbodyConstraints.None;
        // Integer Random.Range excludes its maximum, giving -1000 to 1999 on each axis.
        torque.x = UnityEngine.Random.Range(-1000, 2000);
        torque.y = UnityEngine.Random.Range(-1000, 2000);
        torque.z = UnityEngine.Random.Range(-1000, 2000);
        rg.AddTorque(torque,ForceMode.Impulse);
        // Upward speed is 6–11. Sideways speed is (-2 to 1) × (8 to 15); for example, -2 × 10
        // gives -20.
        rg.velocity = Vector3.up * UnityEngine.Random.Range(6,12) + Vector3.right*UnityEngine.Random.Range(-2,2)*UnityEngine.Random.Range(8, 16);
        
    }

    public void ShowRewardedUnityADS()
    {
        
        AdsManager.instance.showRewarededAD();
        grant_reward_();
    }

    public void notFound()
    {
        videofound.SetActive(true);
    }
    public void grant_reward_()
    {
        isOnce = false;
        // Only an object tagged "player" in the scene allows a revive.
        if (GameObject.FindWithTag("player"))
        {

            // Revives only a dead player: restores full health, as the full bar shows, and resumes
            // time.
            if (health <= 0)
            {
                healthbar.fillAmount = healthbar.fillAmount + 1f;
                health = 100;
                videoPanel.gameObject.SetActive(false);
                videofound.SetActive(false);
                Time.timeScale = 1f;
            
              
                if (health > 100)
                {
                    health = 100;
                }
            }
        }
    }

    public void failedLevelNow()
    {
                        
                           
        videoPanel.gameObject.SetActive(false);
        videofound.SetActive(false);
        // Time is restored so the fling and explosions play out.
        Time.timeScale = 1f;
        if (FindObjectOfType<heli>())
        {
            FindObjectOfType<heli>().enabled = false;
        }

        bgmusic.gameObject.SetActive(false);
        transform.GetComponent<CARCONTROLL>().enabled = false;
        transform.GetComponent<rocketfire>().enabled = false;
        FindObjectOfType<Gun>().enabled = false;
        destroyplayer();
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemey");
        foreach (GameObject enemy in enemies)
        {
            Destroy(enemy);
        }

        if (FindObjectOfType<smthfollow>())
        {
            FindObjectOfType<smthfollow>().enabled = false;
        }

        FindObjectOfType<RoadMOvment>().enabled = false;

       
        FindObjectOfType<Rocketgenrate>().enabled = false;
        // Two explosions are parented to the player, so they move with it and go when it is
        // destroyed.
        for (int i = 0; i < 2; i++)
        {
            Debug.Log(i);
            GameObject spawnexp =
                Instantiate(explosion, this.transform.position, this.transform.rotation);
            spawnexp.transform.parent = this.transform;
        }

        FindObjectOfType<Gamemanager>().levelfailed();

        // The 3 s delay lets the wreck be seen before it is removed.
        Destroy(this.gameObject, 3);

    }
}
