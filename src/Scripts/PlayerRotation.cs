/*
 * Runs the player's touch-driven shooting HUD on Android. Start caches the screen-scaled layout,
 * the current Java activity and the GUI textures. OnGUI then redraws the health bar, weapon
 * buttons, scope and pause or game-over screens on every GUI event, and passes touches inside
 * rectFire to CameraJerk. CameraJerk fires the TT pistol under a cooldown, starts checkHit to
 * raycast from the screen centre and apply hit effects, and calls ReloadWeapon once the magazine
 * is empty. Escape, the pause button or death pauses play, and Update stops its checks while
 * isPause is set; health comes from the static PlayerProperties.playerHealth, which checkHit and
 * SoldierAI.Attack also write.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class PlayerRotation : MonoBehaviour
{
    [System.NonSerialized]
    public static float rotationSpeed = 130.0f;
    [System.NonSerialized]
    public static bool isSnipper;
    [System.NonSerialized]
    public static bool isRocketFire;
    [System.NonSerialized]
    public static AndroidJavaClass pluginClassP;
    [System.NonSerialized]
    public static AndroidJavaObject jObjectP;
    public GameObject prefebFireEffect;
    public GameObject prefebMetal;
    public GameObject prefebWood;
    public GameObject prefebTerrain;
    public GameObject rlRocket;
    public GameObject prefebRLPartical;
    public GameObject gunFireFlamePos;
    public GameObject gunFireFlame;
    private GameObject prefebRL;
    public GameObject prefabExplosion;
    public GameObject enemyRegdollPrefab;

    public GameObject enemyFirePos;//static
    private Vector2 touchDeltaPosition;
    public object y;
    public object x;
    public float speed = 0.8f;
    public int enemyPower = 2;
    /// <summary>
    /// Per-enemy hit count used by checkHit; an entry is removed once that enemy reaches enemyPower
    /// hits and is destroyed.
    /// </summary>
    private Dictionary<GameObject, int> enemyHits = new Dictionary<GameObject, int>();
    public int playerGunBurst = 30;
    /// <summary>
    /// TT magazine: CameraJerk takes one round per shot and ReloadWeapon refills it to 8.
    /// </summary>
    public int DplayerGunBurst = 8;
    public int rlGunBurst = 1;
    /// <summary>
    /// Public and not written in this class, so with its default 0 the Time.time checks in the
    /// scope button and changeWeapon pass as soon as play time exceeds 0.
    /// </summary>
    public int timeReload;
    public int DtimeReload;
    /// <summary>
    /// Earliest Time.time for the next TT shot, stored by CameraJerk truncated to a whole second.
    /// </summary>
    public int DFireTime;
    public int countReload = 90;
    /// <summary>
    /// Rocket count; the RL button only switches weapons while this is above 0, and the HUD shows
    /// it as counterRL/10.
    /// </summary>
    public int counterRL = 2;
    public RaycastHit hit;
    public bool isLog;
    public bool isPause;
    public bool isRL;
    public bool isReloadSec;
    public bool isReloadDef;
    public bool isReloadRL;
    public bool istexFire = true;
    public bool isAdsPause = true;
    public Texture snipper;
    public GUIText uiText;
    public PlayerProperties SPlayerProperties;
    public AudioClip ReloadSound;
    public AudioClip FireSound;
    public AudioClip TTFireSound;
    public AudioClip EmptyBurstSound;
    public AudioClip RLFireSound;
    public AudioClip woodSound;
    public AudioClip metalSound;
    public AnimationClip aniFire;
    public AnimationClip aniReload;
    public AnimationClip aniGetHit;
    /// <summary>
    /// Screen size is read once when the component is created; every GUI rect is computed from
    /// these, so a later resolution change is not picked up.
    /// </summary>
    private float SW = Screen.width;
    private float SH = Screen.height;
    public GUISkin guiSkin;
    private Texture texPause, texFire, texReload, texSnipper, texRL, texSecGun, texDifGun;
    private Texture texStand, texSit, targetPointer, texDReload, clockBG, clockFG, texResume, texRestart, texMenu, texBG;
    public float clockFGMaxWidth;
    public float currentHealth;
    private float startTime;
    private int btnHealthX;
    private int btnHealthY;
    private int btnHealthWidth;
    private int btnHealthHeight;
    public GameObject cameraPos;
    public Vector3 cameraVec;
    public int WEAPON_TT = 1;
    public int WEAPON_GUN = 2;
    public int WEAPON_RL = 3;
    /// <summary>
    /// Current weapon id, compared against WEAPON_TT, WEAPON_GUN and WEAPON_RL; Update sets it to 0
    /// on death, which matches none of them.
    /// </summary>
    public int SelWeapon = 1;
    public CharacterController character;
    /// <summary>
    /// Tested against Touch.position, whose origin is bottom-left, while the fire texture is drawn
    /// in GUI space from the top; for SH = 720 the rect spans y 72 to 227.5 from the bottom (GUI y
    /// about 492 to 648), close to the texture's GUI y 504 to 659.5.
    /// </summary>
    private Rect rectFire;

    /// <summary>
    /// Order matters: loadResources must run before clockFG.width is read. The sizes below scale
    /// with screen height; for example, SH = 720 gives a 239×30 health frame placed 14 px from the
    /// top-left.
    /// </summary>
    void Start()
    {
        SelWeapon = WEAPON_TT;
        pluginClassP = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jObjectP = pluginClassP.GetStatic<AndroidJavaObject>("currentActivity");
        rectFire = new Rect(SW - SH * 0.237f, SH - SH * 0.9f, SH * 0.216f, SH * 0.216f);
        cameraVec = cameraPos.transform.position;
        SPlayerProperties.loadPlayerProperties();
        loadResources();
        startTime = 10.0f;
        clockFGMaxWidth = clockFG.width;
        currentHealth = 100;
        btnHealthWidth = (int)(SH*0.332f);
        btnHealthHeight = (int)(SH*0.043f);
        btnHealthX = (int)(SH * 0.02f);
        btnHealthY = (int)(SH * 0.02f);
        // Font sizes follow the screen too; style 2, used for the Game Over and Paused titles,
        // scales with width instead of height.
        guiSkin.customStyles[0].fontSize = (int)(SH * 0.035f);
        guiSkin.customStyles[1].fontSize = (int)(SH * 0.055f);
        guiSkin.customStyles[2].fontSize = (int)(SW * 0.05f);
    }

    /// <summary>
    /// Loads each HUD texture by name from a Resources folder; Resources.Load returns null for a
    /// missing name, so each name must exist there as a texture asset.
    /// </summary>
    public void loadResources()
    {
        texPause = (Texture)Resources.Load("texPause", typeof(Texture));
        texFire = (Texture)Resources.Load("texFire", typeof(Texture));
        texReload = (Texture)Resources.Load("texReload", typeof(Texture));
        texSnipper = (Texture)Resources.Load("texSnipper", typeof(Texture));
        texRL = (Texture)Resources.Load("texRL", typeof(Texture));
        texSecGun = (Texture)Resources.Load("texSecGun", typeof(Texture));
        texDifGun = (Texture)Resources.Load("texDifGun", typeof(Texture));
        texStand = (Texture)Resources.Load("texStand", typeof(Texture));
        texSit = (Texture)Resources.Load("texSit", typeof(Texture));
        targetPointer = (Texture)Resources.Load("targetPointer", typeof(Texture));
        texDReload = (Texture)Resources.Load("texDReload", typeof(Texture));
        clockBG = (Texture)Resources.Load("clockBG", typeof(Texture));
        clockFG = (Texture)Resources.Load("clockFG", typeof(Texture));
        texResume = (Texture)Resources.Load("texResume", typeof(Texture));
        texRestart = (Texture)Resources.Load("texRestart", typeof(Texture));
        texMenu = (Texture)Resources.Load("texMenu", typeof(Texture));
        texBG = (Texture)Resources.Load("texBG", typeof(Texture));
    }

    void Update()
    {
        // Escape (the Android back key) pauses play; isAdsPause is cleared here and set back to
        // true by the resume, restart and menu buttons.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            isPause = true;
            if (isAdsPause)
            {
                isAdsPause = false;
            }
        }

        // While paused, the death check is skipped, so it runs once: after it sets isPause, the
        // method returns here until the player resumes.
        if (isPause)
            return;

        if (PlayerProperties.playerHealth <= 0)
        {               
            // 0 is not a weapon id, so changeWeapon hides GunTT and shows nothing before the
            // game-over screen appears.
            SelWeapon = 0;
            changeWeapon();
            isPause = true;
        }
    }

    /// <summary>
    /// Unity calls OnGUI for several events per frame, so the touch handling below can run more
    /// than once per frame; shots are gated by DFireTime in CameraJerk and by the TT animation
    /// check.
    /// </summary>
    void OnGUI()
    {

        GUI.skin = guiSkin;
        // Half-size crosshair drawn near the screen centre, hidden when scoped or dead.
        if (PlayerProperties.playerHealth > 0 && !isSnipper)
            GUI.DrawTexture(new Rect(SW / 2 - targetPointer.width / 3.7f, SH / 2 - targetPointer.height / 3.4f, targetPointer.width/2, targetPointer.height/2), targetPointer);
        // Game-over screen: both buttons start the loading indicator, call the activity's
        // "hideInMobi" and load build index 1 (restart) or 0 (menu).
        if (PlayerProperties.playerHealth <= 0)
        {
            GUI.DrawTexture(new Rect(0, 0, SW, SH), texBG);
            GUI.Label(new Rect((SH * 0.5f), (SH * 0.25f), (SH * 0.5f), (SH * 0.2f)), "Game Over", guiSkin.customStyles[2]);

            if (GUI.Button(new Rect((SW * 0.360f), (SH * 0.4f), (SH * 0.151f), (SH * 0.196f)), texRestart, guiSkin.customStyles[0]))
            {
                StartCoroutine(Load());
                jObjectP.Call("hideInMobi");
                Application.LoadLevel(1);
            }

            if (GUI.Button(new Rect((SW * 0.600f), (SH * 0.4f), (SH * 0.150f), (SH * 0.196f)), texMenu, guiSkin.customStyles[0]))
            {
                StartCoroutine(Load());
                Application.LoadLevel(0);
                jObjectP.Call("hideInMobi");
            }
        }
        if (!isPause)
        {
            // Keeps the audio of the object found by this name in step with the "SoundOn"
            // preference, stored as the string "True" or "False"; any other value leaves the audio
            // as it is.
            if (GameObject.Find("Apache(Clone)"))
                if (!GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled)
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                        GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled = true;

            if (PlayerPrefs.GetString("SoundOn") == "False")
                if (GameObject.Find("Apache(Clone)"))
                    GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled = false;

            float healthBarWidth;
            // Full health is 1000, the value the health box sets. For example, playerHealth 500
            // with a 239 px frame gives 500/1000·239/1.23 ≈ 97 px of fill, and 1000 gives 239/1.23
            // ≈ 194 px.
            if (PlayerProperties.playerHealth == 1000)
                healthBarWidth = btnHealthWidth / 1.23f;
            else
            {
                currentHealth = PlayerProperties.playerHealth;
                healthBarWidth = (((currentHealth / 1000) * btnHealthWidth)/1.23f);
            }

            // The fill is drawn before the frame, so the frame texture sits on top of it.
            GUI.DrawTexture(new Rect(SH*0.059f, btnHealthY + (btnHealthY*1.8f), healthBarWidth, btnHealthHeight - (btnHealthHeight*1.6f)), clockFG);
            GUI.DrawTexture(new Rect(btnHealthX, btnHealthY, btnHealthWidth, btnHealthHeight), clockBG);

            // counterRL is only checked here, not reduced; selecting RL makes changeWeapon hide
            // GunTT.
            if (GUI.Button(new Rect((SH * 0.020f), (SH * 0.133f), (SH * 0.230f), (SH * 0.116f)), texRL, guiSkin.customStyles[0]))
            {
                if (counterRL > 0)
                {
                    SelWeapon = WEAPON_RL;
                    changeWeapon();
                }
            }
            GUI.Label(new Rect((SH * 0.14f), (SH * 0.215f), (SH * 0.25f), (SH * 0.25f)), counterRL + "/10", guiSkin.customStyles[0]);

            if (GUI.Button(new Rect((SH * 0.020f), (SH * 0.302f), (SH * 0.230f), (SH * 0.116f)), texSecGun, guiSkin.customStyles[0]))
            {
                SelWeapon = WEAPON_GUN;
                changeWeapon();
            }
            // playerGunBurst and countReload are only displayed in this class.
            GUI.Label(new Rect((SH * 0.105f), (SH * 0.385f), (SH * 0.25f), (SH * 0.25f)), playerGunBurst + "/" + countReload, guiSkin.customStyles[0]);

            if (GUI.Button(new Rect((SH * 0.020f), (SH * 0.472f), (SH * 0.230f), (SH * 0.116f)), texDifGun, guiSkin.customStyles[0]))
            {
                SelWeapon = WEAPON_TT;
                changeWeapon();
            }

            // The TT shows its magazine next to an infinity mark, since ReloadWeapon refills it
            // without limit.
            GUI.Label(new Rect((SH * 0.15f), (SH * 0.555f), (SH * 0.25f), (SH * 0.25f)), DplayerGunBurst + "/", guiSkin.customStyles[0]);
            GUI.Label(new Rect((SH * 0.205f), (SH * 0.550f), (SH * 0.25f), (SH * 0.25f)), "∞", guiSkin.customStyles[1]);

            if (isSnipper)
            {
                // camera is the Camera on this GameObject; the scope overlay is stretched over the
                // whole screen.
                camera.fieldOfView = 10;
                GUI.DrawTexture(new Rect(0, 0, SW, SH), snipper, ScaleMode.StretchToFill);
            }
            else
            {
                camera.fieldOfView = 40;
            }


            if (GUI.Button(new Rect(SW - (SH*0.146f), (SH*0.401f), (SH * 0.128f), (SH * 0.128f)), texSnipper, guiSkin.customStyles[0]))
            {
                // The scope toggle also selects WEAPON_GUN, which leaves GunTT hidden.
                if (Time.time > timeReload)
                {
                    isSnipper = !isSnipper;
                    SelWeapon = WEAPON_GUN;
                    changeWeapon();
                }
            }

            if (Input.touchCount > 0)
            {
                // Each touch is tested separately. Any touch inside rectFire may fire, but
                // istexFire ends with the result of the last touch checked, so with one touch on
                // the button and a later touch elsewhere, the button is drawn unpressed.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    if (rectFire.Contains(touch.position) && Input.touchCount > 0)
                    {
                        istexFire = false;
                        // A shot needs the TT selected, rounds left and the TT animation idle, so
                        // a playing fire or reload clip blocks the next shot.
                        if (SelWeapon == WEAPON_TT && DtimeReload >= 0 && DplayerGunBurst > 0
                            && !SPlayerProperties.GunTT.animation.isPlaying)
                            CameraJerk();
                    }
                    else
                        istexFire = true;
                }
            }

            // Pressed look: the texture moves 5 px up-left and grows to 0.236·SH; the flag is
            // reset so the next pass draws it normally unless a touch is still inside.
            if (!istexFire)
            {
                istexFire = true;
                GUI.DrawTexture(new Rect(SW - (SH*0.237f) - 5, (SH*0.7f) - 5, (SH * 0.236f), (SH * 0.236f)), texFire);
            }
            else
                GUI.DrawTexture(new Rect(SW-(SH*0.237f), (SH*0.7f), (SH * 0.216f), (SH * 0.216f)), texFire);
            
        }

        if (PlayerProperties.playerHealth > 0)
        {
            // The pause button shows only while alive, so after death only the game-over buttons
            // remain.
            if (GUI.Button(new Rect((SW - SH * 0.119f), (SH*0.02f), (SH * 0.108f), (SH * 0.108f)), texPause, guiSkin.customStyles[0]))
            {
                isPause = true;
                if (isAdsPause)
                {
                    isAdsPause = false;
                }
            }
        }

        if (isPause && PlayerProperties.playerHealth > 0)
        {
            // Mutes the same object's audio while the pause screen is shown.
            if (GameObject.Find("Apache(Clone)"))
                GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled = false;

            // Slider styles are sized to match the health frame.
            guiSkin.horizontalSlider.fixedWidth = btnHealthWidth;
            guiSkin.horizontalSlider.fixedHeight = btnHealthHeight;

            guiSkin.horizontalSliderThumb.fixedWidth = (btnHealthWidth*0.1f);
            guiSkin.horizontalSliderThumb.fixedHeight = btnHealthHeight;

            GUI.DrawTexture(new Rect(0, 0, SW, SH), texBG);
            GUI.Label(new Rect((SH*0.6f), (SH*0.25f), (SH*0.4f), (SH*0.2f)), "Paused", guiSkin.customStyles[2]);

            // Resume clears isPause, which lets Update and the in-game HUD run again.
            if (GUI.Button(new Rect((SW*0.27f), (SH*0.4f), (SH*0.15f), (SH*0.196f)), texResume, guiSkin.customStyles[0]))
            {
                isPause = false;
                isAdsPause = true;
            }

            if (GUI.Button(new Rect((SW*0.45f), (SH*0.4f), (SH*0.15f), (SH*0.196f)), texRestart, guiSkin.customStyles[0]))
            {
                // The level load starts straight after the indicator coroutine's first step.
                StartCoroutine(Load());
                jObjectP.Call("hideInMobi");
                Application.LoadLevel(1);
                isAdsPause = true;
            }

            if (GUI.Button(new Rect((SW*0.63f), (SH*0.4f), (SH*0.15f), (SH*0.196f)), texMenu, guiSkin.customStyles[0]))
            {
                StartCoroutine(Load());
                Application.LoadLevel(0);
                jObjectP.Call("hideInMobi");
                isAdsPause = true;
            }
        }
    }
    
    /// <summary>
    /// Cooldown example: a shot at Time.time 3.7 stores (int)4.2 = 4, so the next shot waits until
    /// Time.time passes 4.
    /// </summary>
    public virtual void CameraJerk()
    {
        // Shoot TT
        if (SelWeapon == WEAPON_TT && Time.time > DFireTime)
        {
            DFireTime = (int)(Time.time + 0.5f);
            if (DplayerGunBurst > 0)
            {
                SPlayerProperties.GunTT.animation.Play("TTFire");
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    AudioSource.PlayClipAtPoint(TTFireSound, transform.position);
                // checkHit raycasts through the screen centre, where the crosshair is drawn.
                StartCoroutine(checkHit());
                Vector3 characterPos = character.transform.position;
                // Each shot sets the character's y to 0.5 above this object's y.
                characterPos.y = transform.position.y + 0.5f;
                character.transform.position = characterPos;
                DplayerGunBurst -= 1;
            }
            // After the eighth shot from a full magazine, the count reaches 0 and the reload
            // starts at once.
            if (DplayerGunBurst <= 0)
                ReloadWeapon();
        }
    }

    public virtual void ReloadWeapon()
    {
        // Reload TT
        if (SelWeapon == WEAPON_TT)
        {
            // The count refills immediately; firing stays blocked by the TT animation check in
            // OnGUI while the reload clip plays.
            SPlayerProperties.GunTT.animation.Play("TTReload");
            DplayerGunBurst = 8;
        }
    }


    public virtual IEnumerator checkHit()
    {
        // Viewport (0.5, 0.5) is the centre of the main camera's view; the result is kept in the
        // hit field.
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));

        if (Physics.Raycast(ray, out hit))
        {
            // Enemy hit Guns
            if (SelWeapon == WEAPON_GUN || SelWeapon == WEAPON_TT)
            {
                // General Enemy
                if (hit.collider.tag == "Enemy1")
                {
                    GameObject fireEffect = (GameObject)Instantiate(prefebFireEffect, hit.point, transform.rotation);
                    Destroy(fireEffect, 0.25f);
                    // Adds one to this enemy's count, starting at 1 on its first hit.
                    enemyHits[hit.collider.gameObject] = enemyHits.ContainsKey(hit.collider.gameObject) ? enemyHits[hit.collider.gameObject] + 1 : 1;
                    hit.collider.gameObject.animation.Play("StandingGetHit");
                    // With enemyPower 2, the first hit only plays the get-hit clip; the second
                    // destroys the enemy and drops a ragdoll 1.8 units below the hit point for 5
                    // seconds.
                    if (enemyHits[hit.collider.gameObject] == enemyPower)
                    {
                        Destroy(hit.collider.gameObject);
                        GameObject enemyRegdoll = (GameObject)Instantiate(enemyRegdollPrefab, hit.point - new Vector3(0, 1.8f, 0), transform.rotation);
                        Destroy(enemyRegdoll, 5.0f);
                        // Destroy takes effect at the end of the frame, so the key can still be
                        // removed here.
                        enemyHits.Remove(hit.collider.gameObject);
                    }
                }
                // Container
                else if (hit.collider.tag == "Container")
                {
                    GameObject metalEffect = (GameObject)Instantiate(prefebMetal, hit.point, transform.rotation);
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                        AudioSource.PlayClipAtPoint(metalSound, transform.position);
                    Destroy(metalEffect, 0.25f);
                }
                // Health Box
                else if (hit.collider.tag == "Health")
                {
                    hit.collider.gameObject.SetActive(false);
                    // Shooting a health box hides it and restores the full 1000 health.
                    PlayerProperties.playerHealth = 1000;
                }
                // Hunting Tower
                else if (hit.collider.tag == "Tower" || hit.collider.tag == "HouseObject")
                {
                    GameObject woodEffect = (GameObject)Instantiate(prefebWood, hit.point, transform.rotation);
                    Destroy(woodEffect, 0.75f);
                }
                // Terrain
                else if (hit.collider.tag == "Terrain" || hit.collider.tag == "Untagged")
                {
                    GameObject terrainEffect = (GameObject)Instantiate(prefebTerrain, hit.point, transform.rotation);
                    Destroy(terrainEffect, 0.75f);
                }
            }


            // Rocket hits wait before exploding by yielding inside this coroutine: 0.5 s for most
            // tags and 1 s for containers.
            if (SelWeapon == WEAPON_RL)
            {
                GameObject explosion = null;

                // General Enemy
                if (hit.collider.tag == "Enemy1" || hit.collider.tag == "MiniTank")
                {
                    yield return new WaitForSeconds(0.5f);
                    explosion = (GameObject)Instantiate(prefabExplosion, hit.point, transform.rotation);
                    Destroy(explosion, 2.0f);
                    Destroy(prefebRL, 1f);
                    Destroy(hit.collider.gameObject);
                }
                // Helicopter
                else if (hit.collider.tag == "Heli")
                {
                    yield return new WaitForSeconds(0.5f);
                    explosion = (GameObject)Instantiate(prefabExplosion, hit.point, transform.rotation);
                    Destroy(explosion, 2.0f);
                    Destroy(prefebRL, 1f);
                    // A helicopter hit destroys the object found by name, not necessarily the
                    // collider that was hit.
                    GameObject heli = GameObject.Find("Apache(Clone)");
                    Destroy(heli);
                }
                // Container
                else if (hit.collider.tag == "Container")
                {
                    yield return new WaitForSeconds(1f);
                    // The container explosion is shifted 10 units along world z from the hit
                    // point.
                    explosion = (GameObject)Instantiate(prefabExplosion, hit.point + new Vector3(0, 0, 10), transform.rotation);
                    Destroy(explosion, 2.0f);
                    Destroy(prefebRL, 1f);
                }

                else if (hit.collider.tag == "Tower" || hit.collider.tag == "Untagged" || hit.collider.tag == "Terrain")
                {
                    yield return new WaitForSeconds(0.5f);
                    explosion = (GameObject)Instantiate(prefabExplosion, hit.point, transform.rotation);
                    Destroy(explosion, 2.0f);
                    Destroy(prefebRL, 1f);
                }
            }
        }
    }

    /// <summary>
    /// GunTT is always hidden first. It is shown again only for the TT once Time.time passes
    /// timeReload, which also saves "SelectedGun" as 1; every other id leaves no gun visible.
    /// </summary>
    public virtual void changeWeapon()
    {
        SPlayerProperties.GunTT.SetActive(false);
        if (SelWeapon == WEAPON_TT && Time.time > timeReload)
        {
            PlayerPrefs.SetInt("SelectedGun", 1);
            PlayerPrefs.Save();
            SPlayerProperties.GunTT.SetActive(true);
        }
    }

    /// <summary>
    /// Starts the large Android activity indicator and then yields once; callers load the next
    /// level right after starting it.
    /// </summary>
    public virtual IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0);
    }

    public virtual void Main()
    {
    }
}
