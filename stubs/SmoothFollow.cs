// Stand-in for the camera-follow helper that came with the engine's own assets, written from its
// callers here: GUIManager switches it on and sets its target, Player and Player1 set its height.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 40;
    public float height = 35;

    /// <summary>
    /// After the frame's updates the camera stands distance behind its target and height above
    /// it. It keeps its own x, so the view stays on the track while the horse changes lanes.
    /// </summary>
    void LateUpdate()
    {
        if (target == null) return;
        transform.position = new Vector3(transform.position.x, target.position.y + height, target.position.z - distance);
    }
}
