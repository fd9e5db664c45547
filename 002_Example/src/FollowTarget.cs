using UnityEngine;

/// <summary>
/// Subclasses implement Follow. It runs from FixedUpdate only while the target has a non-kinematic
/// Rigidbody.
/// </summary>
public abstract class FollowTarget : MonoBehaviour 
{
    [SerializeField]
    private bool autoTargetPlayer = true;
    [SerializeField]
    public Transform target;

    protected virtual void Start()
    {
        if (autoTargetPlayer)
        {
            FindTargetPlayer();
        }
    }

    protected abstract void Follow(float deltaTime);

    /// <summary>
    /// On FixedUpdate, follow a target
    /// </summary>
    private void FixedUpdate()
    {
        if (autoTargetPlayer)
        {
            //  find target player if there is no target
            if (target == null || !target.gameObject.activeSelf)
            {
                FindTargetPlayer();
            }
        }

        // A missing or kinematic Rigidbody pauses following but keeps the target assigned.
        if (target != null && target.GetComponent<Rigidbody>() != null && !target.GetComponent<Rigidbody>().isKinematic)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
            Follow(Time.deltaTime);
        }
    }

    /// <summary>
    /// find target player
    /// </summary>
    public void FindTargetPlayer()
    {
        // Searches when there is no target or it has been deactivated.
        if (target == null || !target.gameObject.activeSelf)
        {
            GameObject targetObj = GameObject.FindGameObjectWithTag("Player");
            if (targetObj)
            {
                SetTarget(targetObj.transform);
            }
        }
    }

    public virtual void SetTarget(Transform newTransform)
    {
        target = newTransform;
    }

    /// <summary>
    /// get target transform
    /// </summary>
    public Transform Target
    {
        get 
        {
            return target;
        }
    }
}
