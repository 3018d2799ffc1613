/*
 * Holds shared player data in public fields: seven PlayerState references, run and jump speeds,
 * climbing, grounding and swallowing flags, swallowable objects, and gun and bullet references,
 * all readable by other scripts; its only logic fetches the Animator.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class BaseState : MonoBehaviour
{
   
    public PlayerState Idle;
    public PlayerState Run;
    public PlayerState Shoot;
    public PlayerState Hurt;
    public PlayerState Die;
    public PlayerState Jump;
    public PlayerState Climb;
    public bool IsClimb=false;
    public bool IsSwallowing=false;
    public bool IsSwallowed=false;
    public List<GameObject> SwallowableObj;
    public GameObject swObj;
    public int anis;
    public Transform gun;
    public GameObject bullet;
    public int goal = 0;
    public float Runspeed = 4f;
    public float JumpSpeed = 10f;
    public Animator anim;
    public bool PlayerChoice = true;
     public bool IsGround=true;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Animator assigned in the Inspector with the one on this GameObject; code
        // reading anim before Start may see a different or empty value.
        anim=GetComponent<Animator>();
         
      
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
