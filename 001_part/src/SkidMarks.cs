using System;
using UnityEngine;

[Serializable]
public class SkidMarks : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;

    public GameObject skidMarkPrefab;

    public void Start ()
    {
        skidMarkPrefab.gameObject.active = false;
    }

    public void Update ()
    {
        RaycastHit hit;
        Vector3 wheelCenter = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
        // Casts down from the wheel centre as far as full suspension travel plus tyre radius, the
        // farthest point the tyre can reach.
        if (Physics.Raycast(wheelCenter, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
        {
            // On a hit, this object sits one radius above the contact point, where the wheel
            // centre would rest.
            this.transform.position = hit.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;
        }
        else
        {
            // No ground within reach places it at full suspension extension.
            this.transform.position = wheelCenter - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
        }
        WheelHit groundHit;
        CorrespondingCollider.GetGroundHit(out groundHit);
        // Shows marks above 0.8 sideways slip and hides them at 0.75 or below; between those
        // values, such as 0.78, the current state is kept.
        if (!(Mathf.Abs(groundHit.sidewaysSlip) <= 0.8f))
        {
            skidMarkPrefab.gameObject.active = true;
        }
        else
        {
            if (!(Mathf.Abs(groundHit.sidewaysSlip) > 0.75f))
            {
                skidMarkPrefab.gameObject.active = false;
            }
        }
    }
}
