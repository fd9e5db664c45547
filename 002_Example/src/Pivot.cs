/*
 * Camera rig that follows the player through FollowTarget and, in the editor, snaps its child
 * camera onto the pivot's local forward axis; with ExecuteInEditMode, Awake and Update also run
 * while not playing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Pivot : FollowTarget 
{
    protected Transform cam;                  // camera
    protected Transform pivot;                // camera offest
    protected Vector3 lastTargetPosition;

    protected virtual void Awake() 
    {
        // Needs a Camera on this object or a child; the pivot is taken to be that camera's parent,
        // so the hierarchy order matters.
        this.cam = this.GetComponentInChildren<Camera>().transform;
        this.pivot = this.cam.parent;
    }

    protected override void Start() 
    {
        base.Start();
    }

    // In editor mode, update when the target moves.
    protected virtual void Update() 
    {
        if (!Application.isPlaying) 
        {
            if (target != null) 
            {
                Follow(999.0f);
                lastTargetPosition = target.position;
            }

            // Scaling by Vector3.forward zeroes local x and y and keeps z, so (0.7, 0.2, -5)
            // becomes (0, 0, -5).
            if(Mathf.Abs(cam.localPosition.x) > 0.5f || Mathf.Abs(cam.localPosition.y) >0.5f)
            {
                cam.localPosition = Vector3.Scale(cam.localPosition,Vector3.forward);
            }
            cam.localPosition = Vector3.Scale(cam.localPosition,Vector3.forward);
        }
    }

    protected override void Follow(float deltaTime)
    {

    }
}
