/*
 * Projectile that flies straight at its target's hit point. Start fixes the direction vector u
 * once and turns to face it. Update moves along u each frame. OnTriggerEnter destroys the
 * projectile when it touches the target Actor while isHit is true.
 */
using System;
using UnityEngine;


public class Throwing : MonoBehaviour
{
    const float speed = 5f;


    public Actor target;
    public bool isHit;


    private Vector3 u;


    // Use this for initialization
    void Start()
    {
        // u is not normalized, so the projectile covers the whole starting distance in about
        // 1/speed = 0.2 seconds, however far the target is.
        u = target.assetHit.transform.position - transform.position;


        // A 2π step limit lets the rotation reach u fully in one call.
        Vector3 newForward = Vector3.RotateTowards(transform.forward, u, 2 * Mathf.PI, 0);
        transform.rotation = Quaternion.LookRotation(newForward);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += u * speed * Time.deltaTime;
    }

    void OnTriggerEnter(Collider other)
    {
        Actor actor = other.GetComponent<Actor>();
        if (actor != null && actor.Equals(target) && isHit)
            Destroy(gameObject);
    }
}
