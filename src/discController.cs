/*
 * Moves a disc vertically in coroutines, one step per physics update. It lifts at 4 units per
 * second until y passes 4, or lowers at pSpeed until y drops below pHeight. Translate works in
 * local space, and the last step can carry the disc slightly past the limit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class discController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public IEnumerator takeOutDiscRoutine()
    {
        while(transform.position.y <= 4.0f)
        {
            transform.Translate(Vector3.up * Time.deltaTime * 4f);
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// The loop ends only once y is below pHeight, so the disc may stop slightly under it.
    /// </summary>
    public IEnumerator putDiscRoutine(float pHeight, float pSpeed)
    {
        while (transform.position.y >= pHeight)
        {
            transform.Translate(Vector3.down * Time.deltaTime * pSpeed);
            yield return new WaitForFixedUpdate();
        }
    }
}
