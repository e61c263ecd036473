using UnityEngine;

/// <summary>
/// Places one supply crate at a preset spot chosen by Count, unless a saved position in PlayerPrefs
/// overrides it.
/// </summary>
public class BoxGenerator : MonoBehaviour {

    public GameObject mark;

    private static BoxGenerator _instance;

    public int Count = 0;

    public static BoxGenerator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(BoxGenerator)) as BoxGenerator;
                if (_instance == null)
                {
                    GameObject controller = new GameObject("box11");
                    _instance = controller.AddComponent<BoxGenerator>();
                }
            }
            return _instance;
        }
    }

	// Use this for initialization
	void Start () {

       
       // A stored ST1D of 1 removes the generator; Destroy takes effect after this frame, so
       // Generate still runs once.
       if (PlayerPrefs.HasKey("ST1D") && PlayerPrefs.GetInt("ST1D") == 1)
       {
            Destroy(this.gameObject);
       }

        Generate();
    }


    public void Generate()
    {
        int a = 0;
        int b = 0; 
        int c = 0;

        // Count 1 to 5 selects a band of spots in GameController boxs; any other Count leaves b
        // and c at 0 and picks index 0.
        if (Count == 1)
        {
            b = 0;
            c = 2;
        }

        if (Count == 2)
        {
            b = 3;
            c = 5;
        }

        if (Count == 3)
        {
            b = 6;
            c = 8;
        }

        if (Count == 4)
        {
            b = 9;
            c = 11;
        }

        if (Count == 5)
        {
            b = 12;
            c = 15;
        }

         // The integer Random.Range excludes c, e.g. Count 1 picks index 0 or 1, never 2.
         a = Random.Range(b, c);
         transform.position = GameController.Instance.boxs[a].transform.position;

        if (PlayerPrefs.HasKey("PS1X") && PlayerPrefs.HasKey("PS1Y") && PlayerPrefs.HasKey("PS1Z"))
        {
            Debug.Log("Load ST1 from PP");
            transform.position =
                new Vector3((float)PlayerPrefs.GetInt("PS1X"), (float)PlayerPrefs.GetInt("PS1Y"), (float)PlayerPrefs.GetInt("PS1Z"));
        }

        Debug.Log("###########POSITION" + a);
    }

    void Update()
    {
        
        if (GameController.Instance.Count >= 5)
        {
            this.gameObject.SetActive(true);
        }

    }
}
