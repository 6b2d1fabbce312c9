/*
 * Moves the cat to a target chosen by StartMove, then keeps it facing a matching look-at
 * transform. StartMove records the start point and resets the interpolation weight. Update then
 * lerps the position toward the target, slerps the rotation toward it and sets the Animator's
 * Running flag. Once the cat reaches the target, movement stops and the cat turns toward the
 * look-at transform picked by the target's name.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System;

[Serializable]
[SerializeAll]
public class CatGuide : MonoBehaviour
{
    internal GameObject targetLoc;

    public Transform catEv;

    public Transform catEx;

    public Transform catPe;

    public Transform catSu;

    internal float moveSpeed;

    internal float rotateSpeed;

    internal bool moving;

    /// <summary>
    /// Lerp factor growing from 0 to 1; at moveSpeed 0.2 it reaches 1 after about 5 seconds,
    /// whatever the distance.
    /// </summary>
    internal float weight;

    internal Vector3 startPosition;

    internal Animator animator;

    internal Transform targetTrans;

    internal Quaternion lookRotation;

    internal Vector3 direction;

    internal bool rotating;

    internal Transform targetLookAt;

    public CatGuide()
    {
        moveSpeed = 0.2f;
        rotateSpeed = 2;
    }

    public virtual void Start()
    {
        animator = (Animator)GetComponent(typeof(Animator));
    }

    public virtual void StartMove(GameObject targetL)
    {
        targetLoc = targetL;
        targetTrans = targetLoc.transform;
        startPosition = transform.position;
        moving = true;
        rotating = true;
        weight = 0;
        string targetName = targetLoc.transform.name;
        // Target names other than these four leave targetLookAt as it was.
        switch (targetName)
        {
            case "CatEvidence":
                targetLookAt = catEv;
                break;
            case "CatExit":
                targetLookAt = catEx;
                break;
            case "CatSuspects":
                targetLookAt = catSu;
                break;
            case "CatPeriodic":
                targetLookAt = catPe;
                break;
        }
    }

    public virtual void Update()
    {
        print(RuntimeServices.op_Addition("Target Loc: ", targetLoc));
        print(RuntimeServices.op_Addition("moving ", moving));
        // Nothing happens until StartMove has supplied a target.
        if (!(targetLoc))
        {
            return;
        }
        if (moving)
        {
            // Lerp clamps the weight at 1 and then returns the target position, so this equality
            // is eventually met.
            if (transform.position == targetLoc.transform.position)
            {
                moving = false;
                rotating = false;
                animator.SetBool("Running", false);
                return;
            }
            animator.SetBool("Running", true);
            if (rotating)
            {
                direction = (targetTrans.position - transform.position).normalized;
                lookRotation = Quaternion.LookRotation(direction);
                transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * rotateSpeed);
            }
            weight += Time.deltaTime * moveSpeed;
            // Interpolates from the fixed start rather than the current position, so speed is
            // steady along the line; for example, weight 0.5 puts the cat halfway.
            transform.position = Vector3.Lerp(startPosition, targetLoc.transform.position, weight);
            return;
        }
        direction = (targetLookAt.position - transform.position).normalized;
        lookRotation = Quaternion.LookRotation(direction);
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * rotateSpeed);
    }

    public virtual void Main()
    {
    }
}
