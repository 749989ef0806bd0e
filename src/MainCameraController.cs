/*
 * Puts the camera at a fixed start pose and fires the firstLook trigger. It waits 1 s so the
 * animator can enter the state, then waits until it leaves "mainCamera_firstLook".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainCameraController : MonoBehaviour
{
    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void puzzleFirstLookAnimation()
    {
        StartCoroutine(puzzleFirstLookAnimationRoutine());
    }

    public IEnumerator puzzleFirstLookAnimationRoutine()
    {
        transform.position = new Vector3(-14, 8, 5);
        transform.eulerAngles = new Vector3(25, 80, 0);
        animator.SetTrigger("firstLook");
        yield return new WaitForSeconds(1);
        yield return new WaitUntil(() => !animator.GetCurrentAnimatorStateInfo(0).IsName("mainCamera_firstLook"));
    }
}
