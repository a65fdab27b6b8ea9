/*
 * Walks a character around a looping list of waypoints, pausing waitTime seconds at each one. It
 * sets the animator's IsPlayerWalking flag from isWalking every frame. When a player enters the
 * trigger, the character stops and turns to face them. When the player leaves, it resumes walking
 * at once unless isStationary is set; a stationary character never walks. NPCManager on the same
 * object also writes inTrigger.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcMovement : MonoBehaviour
{

    public List<Vector3> path;
    public float speed = .5f;
    public float rotatespeed = 10f;
    public float reachDist = 0.005f;
    public int currentPoint = 0;
    public bool isWalking;
    public float walkTime;
    private float walkCounter;
    public float waitTime;
    private float waitCounter;

    private Animator _animator;
    private Rigidbody _rigidBody;
    public bool inTrigger;
    public bool isStationary;
    // Start is called before the first frame update
    void Start()
    {

        waitCounter = waitTime;
        walkCounter = walkTime;
        isWalking = true;

        _animator = GetComponent<Animator>();
        _rigidBody = GetComponent<Rigidbody>();
        // Turning is done only by LookAt, so physics must not rotate the body.
        _rigidBody.freezeRotation = true;
        inTrigger = false;
        if (isStationary)
        {
            isWalking = false;
            _animator.SetBool("IsPlayerWalking", false);
        }

    }

    // Update is called once per frame
    void Update()
    {

        if (!inTrigger)
        {
            if (isWalking
            && path.Count > 0)
            {

                walkCounter -= Time.deltaTime;
                // Distance is measured before the move, so arrival is detected on the frame after
                // the step that reaches the point. With speed 0.5 and a 0.02 s frame, each step
                // covers 0.01 units.
                float dist = Vector3.Distance(path[currentPoint], transform.position);
                transform.position = Vector3.MoveTowards(transform.position, path[currentPoint], Time.deltaTime * speed);
                // Using the character's own height keeps it turning only about the vertical axis.
                Vector3 lookatPos = new Vector3(path[currentPoint].x, transform.position.y, path[currentPoint].z);
                transform.LookAt(lookatPos);
                if (dist <= reachDist)
                {
                    currentPoint++;
                    isWalking = false;
                    waitCounter = waitTime;

                }
                // Wraps the index so the character returns to the first point after the last.
                if (currentPoint >= path.Count)
                {
                    currentPoint = 0;
                }
            }
            else
            {

                // Stationary characters never leave this branch, because nothing here starts them
                // walking.
                if(!isStationary)
                {
                   waitCounter -= Time.deltaTime;
                   // Walking resumes once the countdown drops below zero. For example, with
                   // waitTime 2 it resumes just over 2 seconds after arriving.
                   if (waitCounter < 0)
                   {
                       isWalking = true;
                       walkCounter = walkTime;
                   }
               }
            }
        }
        _animator.SetBool("IsPlayerWalking", isWalking);
    }


    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("Player"))
        {
            inTrigger = true;
            isWalking = false;
            Vector3 lookatPos = new Vector3(other.gameObject.transform.position.x, transform.position.y, other.gameObject.transform.position.z);
            transform.LookAt(lookatPos);
            

        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            inTrigger = false;
            if(!isStationary)
            {
                isWalking = true;
            }
        }

    }

}
