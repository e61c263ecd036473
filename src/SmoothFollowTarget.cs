using UnityEngine;

public class SmoothFollowTarget : MonoBehaviour {

    public Transform target;
    public float height = 1f;

    void Update(){
        // height scales the target's y instead of offsetting it. y 4 with height 0.5 gives 2.
        Vector3 position = new Vector3(target.position.x, target.position.y * height, target.position.z);
        transform.position = position;
    }
}
