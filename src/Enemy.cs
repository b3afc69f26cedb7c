/*
 * Drives an enemy toward the point where a ray cast from it toward the player first hits. It sets
 * the Rigidbody velocity, turns toward that point, and calls Attack on its weaponsController every
 * frame while it holds a player reference. Update senses, then steers, then applies, so
 * getSteering reads the target set in the same frame.
 */
using UnityEngine;

public class Enemy : isLiving
{
    /// <summary>
    /// This is the target before the first ray hit. It keeps the last hit point whenever a later
    /// ray misses or lands within 0.1 units of the enemy.
    /// </summary>
    private Vector3 target = new Vector3(0.0f, 0.5f, 0.0f);
    [SerializeField] private Rigidbody rb;
    [SerializeField] private Player player;
    private weaponsController control;
    public float timeToTarget;
    public WeaponStats weapon;
    public float turnSpeed;
    public float maxSpeed;
    public float radiusOfSat;

    protected override void Start() {
        base.Start();
        timeToTarget = 0.25f;
        turnSpeed = 10.0f;
        maxSpeed = 15.0f;
        radiusOfSat = 5.0f;
        rb = GetComponent<Rigidbody>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        control = GetComponent<weaponsController>();
    }
    private void Update() {
        if (player != null) {
            getPlayerPosition();
            getNewOrientation(getSteering());
            control.Attack();
        }
    }
    public class KinematicSteeringOutput {
        public Vector3 velocity;
        public Quaternion rotation;

        public KinematicSteeringOutput() {
            velocity = new Vector3(0.0f, 0.0f, 0.0f);
            rotation = new Quaternion();
        }

    }
    KinematicSteeringOutput getSteering() {
        KinematicSteeringOutput steering = new KinematicSteeringOutput();

        steering.velocity = target - transform.position;

        // Inside radiusOfSat the returned velocity stays zero, so the enemy stops once it is near
        // enough.
        if (steering.velocity.magnitude < radiusOfSat) {
            return steering;
        }

        // Dividing by timeToTarget asks for the speed that closes the gap in that time. A 20-unit
        // gap over 0.25 seconds asks for 80, which is then clamped to maxSpeed 15.
        steering.velocity /= timeToTarget;
        if (steering.velocity.magnitude > maxSpeed) {
            steering.velocity.Normalize();
            steering.velocity *= maxSpeed;
        }

        steering.rotation = transform.rotation;
        steering.rotation.SetLookRotation(target - transform.position);

        return steering;
    }
    private void getPlayerPosition() {
        Ray line = new Ray(transform.position, player.transform.position - transform.position);
        Debug.DrawRay(player.transform.position, line.direction);
        RaycastHit hit;
        // Hits within 0.1 units of the enemy are skipped, and the previous target is kept.
        if (Physics.Raycast(line, out hit) && Vector3.Distance(transform.position, hit.point) > 0.1f) {
            target = hit.point;
        }
    }
    void getNewOrientation(KinematicSteeringOutput steering) {
        rb.velocity = steering.velocity;
        transform.rotation = Quaternion.Slerp(transform.rotation, steering.rotation, Time.deltaTime * turnSpeed);
    }
}
