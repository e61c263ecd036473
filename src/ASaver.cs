/*
 * Saves the game on a timer while Save is set, and shows a save panel whose fill bar creeps up at
 * a random pace before the panel hides itself. The Instance getter returns an ASaver already in
 * the scene, or adds one to a new object named AutoSaver.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ASaver : MonoBehaviour {
    private static ASaver _instance;
    public static ASaver Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<ASaver>();
                if(_instance == null) {
                    GameObject singleTon = new GameObject("AutoSaver");
                    _instance = singleTon.AddComponent<ASaver>();
                }
            }
            return _instance;
        }
    }
    public bool Save;
    public float timeToSave;
    private float timer;
    public Image fillArea;
    float load;
    public Text savetext;
    public float needload;
    public GameObject savearea;
    void Start () {
    
    }
    /// <summary>
    /// Each step waits 0.2 to 0.5 s and then starts itself again until load reaches needload.
    /// </summary>
    IEnumerator Saver() {

        

        yield return new WaitForSeconds(Random.Range(0.2f, 0.5f));
        if(load < needload) {
            // The fill is set before load grows, so each step shows the previous value; with
            // needload 2 and load 0.8, the bar shows 0.4.
            fillArea.fillAmount = load / needload;
            load = load + Random.Range(0.2f, 0.6f);
            StartCoroutine(Saver());
            
        }
        else {
            savearea.SetActive(false);

            // Resetting load lets the next save start the bar from empty.
            load = 0;
        }
    }
    void Update () {
        if(Save) {
            timer += Time.deltaTime;
            // The item and build saves run at once; only the bar is animated.
            if(timer >= timeToSave) {
                StartCoroutine(Saver());
                savearea.SetActive(true);
                GameController.Instance.SaveAllItems();
                timer = 0;
                BuildSaver.Instance.SaveAllBuilds();
            }
        }
    }
}
