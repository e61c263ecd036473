using UnityEngine;

/// <summary>
/// A map marker that keeps itself at the x and z of the crate it shows.
/// </summary>
public class MapaPosition1 : MonoBehaviour {
    public Transform pltr;

    void Update() {
        if(pltr != null) {
            transform.position = new Vector3(pltr.position.x, transform.position.y, pltr.position.z);
        }
    }
}
