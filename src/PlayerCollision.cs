/*
 * Handles the player's hits with planets and asteroids. Collide receives the OrbitScript of an
 * overlapping body. On a planet it starts an orbit once GlobalScript.attachDelay has run out. On
 * an asteroid it adds damage that shrinks targetToScale from startSize toward deadSize, knocks the
 * player away and plays a hit sound. Update counts down the invincibility and sound timers and
 * applies the knock-back, which is cancelled while orbiting.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    public float invincibilityTimer;
    public float invincibilityTime = 1f;

    public float damageScale = 0.01f;
    Vector3 startSize;
    public Vector3 deadSize;
    public Transform targetToScale;
    float damage;

    float pushForce;
    Vector3 pushDirection;
    public AudioSource aSource;
    public AudioClip asteroidHit;
    float audioCooldown;
    // Start is called before the first frame update
    void Start()
    {
        // Each hit lerps from this captured size, not from the current scale.
        startSize = targetToScale.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        if (invincibilityTimer > 0)
            invincibilityTimer -= Time.deltaTime;
        
        if (invincibilityTimer < 0)
            invincibilityTimer = 0;

        if (audioCooldown > 0)
            audioCooldown -= Time.deltaTime;

        if (GlobalScript.orbiting)
        {
            pushForce = 0f;
            pushDirection = Vector3.zero;
        }

        if (pushForce > 0)
        {
            // Speed is pushDirection's length per unit per second, lasting about one second for a
            // pushForce of 1.
            transform.position += pushDirection * Time.deltaTime;

            pushForce -= Time.deltaTime;
        }
    }

    public void Collide(OrbitScript other)
    {
        if (GlobalScript.finale)
            return;

        if (other.gameObject.tag == "Planet")
        {
            if (GlobalScript.attachDelay <= 0f)
                gameObject.SendMessage("StartOrbit", other.transform);
        }
        else if (other.gameObject.tag == "Asteroid")
        {
            // An asteroid of speed 6.5 with the default damageScale adds 6.5/10/6.5*0.01 = 0.001,
            // so reaching 0.5 takes 500 hits outside invincibility.
            float otherSpeed = other.speed / 10f;
            if (invincibilityTimer <= 0)
            {
                invincibilityTimer = invincibilityTime;
                damage += otherSpeed / 6.5f * damageScale;

                targetToScale.localScale = Vector3.Lerp(startSize, deadSize, damage);
            }

            if (pushForce < 0)
            {
                pushDirection = Vector3.zero;
                pushForce = 0;
            }

            // Directions add up unless the last push ran below zero or an orbit cleared it, so
            // hits in quick succession push harder.
            pushDirection += (transform.position - other.transform.position).normalized;
            pushForce = 1f;

            float volume = 1f;
            if (invincibilityTimer <= 0)
            {
                volume = 0.5f;
            }

            if (audioCooldown <= 0)
            {
                aSource.PlayOneShot(asteroidHit, volume);
                // Adds one second to the cooldown.
                audioCooldown++;
            }

            if (damage >= 0.5f)
            {
                // The final shrink to a fifth happens on the hit that brings damage to 0.5 or
                // more.
                targetToScale.localScale *= 0.2f;
                GlobalScript.EndShattered();
            }
        }
    }
}
