/*
 * Turns its object toward target in each LateUpdate, after movement has run, easing the turn with
 * Slerp.
 */
using UnityEngine;
using UnityEngine.UI;

public class LookAtTarget : MonoBehaviour {
    public Transform target;
    public Transform target1;
    public Transform target2;
    float damping=6f;
    bool smooth=true;
    void LateUpdate()
    {
        if (target)
        {
            if (smooth)
            {
                // Look at and dampen the rotation
                Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
                // t is deltaTime × 6, so at 60 fps about a tenth of the remaining angle closes
                // each frame. A frame longer than 1/6 s makes t at least 1 and snaps straight to
                // the target.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            }
            else
            {
                // Just lookat
                transform.LookAt(target);
            }
            
           
            
        }
    }
    /// <summary>
    /// Freezing physics rotation stops collisions from fighting the rotation set in LateUpdate.
    /// </summary>
    void Start()
    {
        // Make the rigid body not change rotation
        if (transform.GetComponent<Rigidbody>())
            transform.GetComponent<Rigidbody>().freezeRotation = true;

       
        
    }

    void Test()
    {
       
    }
    

}
