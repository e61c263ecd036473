/*
 * Places one box at a preset spot in GameController.boxs, chosen at random within a band set by
 * Count, unless a saved flag equal to 1 removes the object in Start. Saved integer coordinates,
 * when all three exist, replace the chosen spot. Instance finds the scene's BoxGenerator, or
 * creates a new object holding one if none exists.
 */
using UnityEngine;

public class BoxGenerator : MonoBehaviour {

    public GameObject mark;

    private static BoxGenerator _instance;

    public int Count = 0;

    /// <summary>
    /// Cached after the first lookup; a newly created instance has Count 0, so its Generate picks
    /// index 0.
    /// </summary>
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

       
       if (PlayerPrefs.HasKey("ST1D") && PlayerPrefs.GetInt("ST1D") == 1)
       {
            // Destroy is deferred, so Generate below still runs this frame.
            Destroy(this.gameObject);
       }

        Generate();
    }


    public void Generate()
    {
        int spot = 0;
        int first = 0; 
        int end = 0;

        // Count 1 to 5 selects a band of spots in GameController boxs; any other Count leaves
        // first and end at 0 and picks index 0.
        if (Count == 1)
        {
            first = 0;
            end = 2;
        }

        if (Count == 2)
        {
            first = 3;
            end = 5;
        }

        if (Count == 3)
        {
            first = 6;
            end = 8;
        }

        if (Count == 4)
        {
            first = 9;
            end = 11;
        }

        if (Count == 5)
        {
            first = 12;
            // Band 5 spans three indices, 12 to 14, since 15 is excluded.
            end = 15;
        }

         // The integer Random.Range excludes end, e.g. Count 1 picks index 0 or 1, never 2.
         spot = Random.Range(first, end);
         transform.position = GameController.Instance.boxs[spot].transform.position;

        // The three saved coordinates must all exist; they are read as whole numbers.
        if (PlayerPrefs.HasKey("PS1X") && PlayerPrefs.HasKey("PS1Y") && PlayerPrefs.HasKey("PS1Z"))
        {
            Debug.Log("Load ST1 from PP");
            transform.position =
                new Vector3(PlayerPrefs.GetInt("PS1X"), PlayerPrefs.GetInt("PS1Y"), PlayerPrefs.GetInt("PS1Z"));
        }

        Debug.Log("###########POSITION" + spot);
    }

    void Update()
    {
        
        if (GameController.Instance.Count >= 5)
        {
            this.gameObject.SetActive(true);
        }

    }
}
