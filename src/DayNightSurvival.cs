using UnityEngine;

/// <summary>
/// The time of day: runs from 0 to 1 over dayLength seconds and starts again.
/// </summary>
public class DayNightSurvival : MonoBehaviour {
    private static DayNightSurvival _instance;
    public static DayNightSurvival Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<DayNightSurvival>();
                if(_instance == null) {
                    GameObject singleTon = new GameObject("DayNightSurvival");
                    _instance = singleTon.AddComponent<DayNightSurvival>();
                }
            }
            return _instance;
        }
    }

    public float time;
    public float dayLength = 600f;

    void Update() {
        time = (time + Time.deltaTime / dayLength) % 1f;
    }
}
