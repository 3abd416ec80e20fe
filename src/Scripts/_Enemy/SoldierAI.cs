/*
 * Moves a soldier with a NavMeshAgent toward targetPoint. Once within attackDist, it stops, faces
 * the object named "Player" and fires about once per second. Attack plays a muzzle flash and the
 * attack clip, then raycasts toward the player and subtracts 0 to 4 from the static
 * PlayerProperties.playerHealth on a hit. While a death clip plays, the agent is disabled or the
 * walk clip is stopped.
 */
using UnityEngine;
[System.Serializable]
public class SoldierAI : MonoBehaviour
{
    public float localSpeed = 0.8f;
    public float attackDist;
    public Transform player;
    public Transform target;
    public Transform checkHitByEnemy;
    public AnimationClip moveAnim;
    public AnimationClip attackAnim;
    public AnimationClip idleAnim;
    public AudioClip zombieFootStep;
    public AudioClip zombieAttack1;
    public AudioClip zombieAttack2;
    public Transform model;
    /// <summary>
    /// Copy of localSpeed taken in Start.
    /// </summary>
    private float tempspeed;
    public NavMeshAgent agent;
    public Transform targetPoint;
    public GameObject flame;
    public GameObject rocketPostion;
    public Transform posGo;
    private float nextFire;
    private float fireRate = 1;
    private float bulletSpeed = 10.0f;
    private int stopMiniTankFireing;
    private int countBullets;
    private bool isMachineFire = false;

    void Start()
    {
        tempspeed = localSpeed;
        // Walking loops, while the attack clip plays once per Play call.
        model.animation[moveAnim.name].wrapMode = WrapMode.Loop;
        model.animation[attackAnim.name].wrapMode = WrapMode.Once;
    }

    void Update()
    {
        // GetComponent runs every frame and overwrites any agent set in the inspector.
        agent = GetComponent<NavMeshAgent>();

        if (model.animation.IsPlaying("Die_knocked_backward"))
        {
            agent.enabled = false;
        }

        // Move to target
        if (Vector3.Distance(model.position, targetPoint.position) > attackDist)
        {
            if (model.animation.IsPlaying("Daying_on_belt") || model.animation.IsPlaying("Daying_squat"))
            {
                model.animation.Stop(moveAnim.name);
            }
            else
            {
                // The agent is re-enabled on each moving frame unless the knocked-back death clip
                // is playing.
                agent.enabled = !model.animation.IsPlaying("Die_knocked_backward");
                agent.SetDestination(targetPoint.position);
                model.animation.Play(moveAnim.name);
            }
        }

        if (Vector3.Distance(model.position, targetPoint.position) < attackDist)
        {
            agent.enabled = false;
            print("hai na");
            target = GameObject.Find("Player").transform;
            Vector3 direction = target.position - transform.position;
            Quaternion rotation = Quaternion.LookRotation(direction * 2);
            checkHitByEnemy = GameObject.Find("Player").transform;
            // Zeroing x and z leaves only the y and w parts, which describe a turn about the
            // vertical axis.
            rotation.x = 0;
            rotation.z = 0;
            transform.rotation = rotation;
            localSpeed = 0;
            if (Time.time > nextFire)
            {
                // With fireRate 1, Attack runs at most once per second.
                nextFire = Time.time + fireRate;
                Attack();
            }
        }
    }

    public virtual void Attack()
    {
        GameObject fire = null;
        if (!model.animation.IsPlaying(attackAnim.name) && !model.animation.IsPlaying("Daying_on_belt") && !model.animation.IsPlaying("MRG_Daying_squat") && !model.animation.IsPlaying("Daying_squat"))
            fire = (GameObject)Instantiate(flame, posGo.transform.position, posGo.transform.rotation);
        Destroy(fire, 0.07f);
        model.animation[attackAnim.name].layer = 1;
        model.animation.Play(attackAnim.name);
        animation.CrossFade(idleAnim.name, 0.2f);
        model.animation.Stop(idleAnim.name);

        Vector3 targetH = checkHitByEnemy.transform.position - transform.position;
        RaycastHit hit;
        // Random.Range with ints excludes the upper bound, so a hit costs 0 to 4 health.
        int enemyHit = UnityEngine.Random.Range(0, 5);
        if (Physics.Raycast(transform.position, targetH, out hit))
        {
            Vector3 incomingVec = hit.point - transform.position;
            Vector3 reflectVec = Vector3.Reflect(incomingVec, hit.normal);
            Debug.DrawLine(transform.position, hit.point, Color.red);
            Debug.DrawRay(hit.point, reflectVec, Color.red);
            print(hit.collider.tag);
            // Only a ray whose first hit is a collider tagged "Player" does damage; any collider
            // in between blocks it.
            if (hit.collider.tag == "Player")
            {
                PlayerProperties.playerHealth -= enemyHit;
            }
        }
    }

    public virtual void EnemySound()
    {
        GameObject.Find("EnemyFireSound").audio.mute = false;
    }

    public virtual void Main()
    {
    }
}
