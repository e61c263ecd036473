using UnityEngine;

/// <summary>
/// What BoxGenerator is for crate 1, for crate Number (bGen2 to bGen5): its own singleton, its
/// ST{Number}D flag and PS{Number} position keys, and an object named "box" + Number + Number.
/// </summary>
public abstract class CrateGenerator<T> : MonoBehaviour where T : CrateGenerator<T> {

    private static T _instance;

    public int Count = 0;

    protected abstract int Number { get; }

    public static T Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<T>();
                if(_instance == null) {
                    GameObject controller = new GameObject("box");
                    _instance = controller.AddComponent<T>();
                    controller.name = "box" + _instance.Number + _instance.Number;
                }
            }
            return _instance;
        }
    }

    void Start() {
        if(PlayerPrefs.HasKey("ST" + Number + "D") && PlayerPrefs.GetInt("ST" + Number + "D") == 1) {
            Destroy(gameObject);
        }
        Generate();
    }

    /// <summary>
    /// BoxGenerator's bands of GameController boxs: Count 1 to 4 picks one of the first two of
    /// its three spots, Count 5 one of 12 to 14, any other Count index 0.
    /// </summary>
    public void Generate() {
        int first = Count >= 1 && Count <= 5 ? (Count - 1) * 3 : 0;
        int end = Count == 5 ? 15 : Count >= 1 && Count <= 4 ? first + 2 : 0;
        int spot = Random.Range(first, end);
        transform.position = GameController.Instance.boxs[spot].transform.position;

        string key = "PS" + Number;
        if(PlayerPrefs.HasKey(key + "X") && PlayerPrefs.HasKey(key + "Y") && PlayerPrefs.HasKey(key + "Z")) {
            Debug.Log("Load ST" + Number + " from PP");
            transform.position = new Vector3(PlayerPrefs.GetInt(key + "X"), PlayerPrefs.GetInt(key + "Y"), PlayerPrefs.GetInt(key + "Z"));
        }

        Debug.Log("###########POSITION" + spot);
    }

    void Update() {
        if(GameController.Instance.Count >= 5) {
            gameObject.SetActive(true);
        }
    }
}
