using System;
using UnityEngine;

[global::System.Serializable]
public partial class SkidMarks : global::UnityEngine.MonoBehaviour
{
    public global::UnityEngine.WheelCollider CorrespondingCollider;

    public global::UnityEngine.GameObject skidMarkPrefab;

    public SkidMarks ()
    {
    }

    public void Start ()
    {
        skidMarkPrefab.gameObject.active = false;
    }

    public void Update ()
    {
        global::UnityEngine.RaycastHit hit;
        hit = (new global::UnityEngine.RaycastHit());
        global::UnityEngine.Vector3 wheelCenter;
        wheelCenter = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
        // Ray length is full suspension drop plus radius, the lowest point the tyre can touch.
        if (global::UnityEngine.Physics.Raycast(wheelCenter, (-CorrespondingCollider.transform.up), out hit, (CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius)))
        {
            // Centre sits one radius above contact, so the tyre rests on the ground.
            this.transform.position = (hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius));
        }
        else
        {
            this.transform.position = (wheelCenter - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance));
        }
        global::UnityEngine.WheelHit groundHit;
        groundHit = (new global::UnityEngine.WheelHit());
        CorrespondingCollider.GetGroundHit(out groundHit);
        // On above 0.8, off at or below 0.75, unchanged in between, so slip hovering near one
        // threshold does not make the effect flicker.
        if (!(global::UnityEngine.Mathf.Abs(groundHit.sidewaysSlip) <= 0.8f))
        {
            skidMarkPrefab.gameObject.active = true;
        }
        else
        {
            if (!(global::UnityEngine.Mathf.Abs(groundHit.sidewaysSlip) > 0.75f))
            {
                skidMarkPrefab.gameObject.active = false;
            }
        }
    }
}
