using UnityEngine;

public class SmoothFollowTarget : MonoBehaviour {

    public Transform target;
    public float height = 1f;

    void Update(){
        // height offsets the follower above the target: y 4 with height 0.5 gives 4.5.
        Vector3 position = new Vector3(target.position.x, target.position.y + height, target.position.z);
        transform.position = position;
    }
}
