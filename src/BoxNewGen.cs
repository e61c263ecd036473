using UnityEngine;

/// <summary>
/// Every 30 frames checks whether all crates are gone; if so, the next check spawns a fresh set.
/// </summary>
public class BoxNewGen : MonoBehaviour
{

    public GameObject[] boxes;
    public GameObject[] newBoxes;
    public Transform[] trs;
    public MapaPosition1[] mps;
    public int t;

    private bool flag;
    private int k;
    private int tk;
    private GameObject g;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Counts frames, not seconds, so the check rate follows the frame rate.
        t = t + 1;
        if (t > 30)
        {
            t = 0;
            if (flag)
            {
                for (int i = 0; i < newBoxes.Length; i++)
                {
                    GameController.Instance.DeleteKey();

                    // New crates spawn 100 units below the origin; the mps entry takes each one's
                    // transform to position it.
                    g = (GameObject) Instantiate(newBoxes[i], new Vector3(0, -100, 0), Quaternion.identity);
                    g.transform.parent = this.transform;
                    boxes[i] = g;
                    mps[i].pltr = g.transform;
                }

                flag = false;
            }
            else
            {
                k = boxes.Length;
                for (int i = 0; i < boxes.Length; i++)
                {
                    if (boxes[i] == null)
                    {
                        k = k - 1;
                    }
                }
                // Respawn happens only when every entry in boxes is null, i.e. all crates were
                // collected and destroyed.
                if (k == 0)
                {
                    flag = true;
                }
            }
        }

    }
}
