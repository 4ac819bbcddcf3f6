/*
 * Holds a static handle to the scene camera and, after each frame's updates, eases it toward
 * target plus offset in x and y while keeping its own depth.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

    public static CameraMove Instance;
    public Camera MainCamera;
    // Distance from the camera to the play plane at z = 0, as ScreenToWorldPoint takes it.
    public float CameraDistance { get { return -transform.position.z; } }
    tk2dCamera cam;
    public Transform target;
    public Vector3 offset;
    public float followSpeed = 1f;
    public float minZoomSpeed = 20f;
    public float maxZoomSpeed = 40f;
    public float maxZoomFactor = 0.6f;

    void Awake () { 
        cam = GetComponent<tk2dCamera>();
        MainCamera = GetComponent<Camera>();
        Instance = this;
    }
	
	void LateUpdate () {
        Vector3 pos = transform.position;
        if (target != null)
        {
            // The blend fraction is deltaTime × 2 × followSpeed / 100; at 50 fps with followSpeed
            // 1 that is 0.02 × 2 / 100 = 0.0004 of the gap per frame.
            Vector3 p = Vector3.Lerp(pos, target.position + offset, Time.deltaTime * 2f * followSpeed / 100f);
            p.z = pos.z;
            transform.position = p;
        }
    }
}
