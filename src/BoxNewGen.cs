/*
 * Checks every 31 frames whether every tracked box is gone. When all are gone, it sets respawnDue,
 * and the next check creates one instance of each newBoxes entry under this object at y = -100,
 * stores it in boxes and gives its transform to the matching mps entry. boxes and mps must be at
 * least as long as newBoxes.
 */
using UnityEngine;

public class BoxNewGen : MonoBehaviour
{

    public GameObject[] boxes;
    public GameObject[] newBoxes;
    public Transform[] trs;
    public MapaPosition1[] mps;
    public int t;

    private bool respawnDue;
    private int standing;
    private GameObject crate;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // t climbs from 0 and the check fires when it passes 30, so once every 31 frames.
        t = t + 1;
        if (t > 30)
        {
            t = 0;
            if (respawnDue)
            {
                for (int i = 0; i < newBoxes.Length; i++)
                {
                    // Called once for each new box.
                    GameController.Instance.DeleteKey();

                    crate = (GameObject) Instantiate(newBoxes[i], new Vector3(0, -100, 0), Quaternion.identity);
                    crate.transform.parent = this.transform;
                    boxes[i] = crate;
                    mps[i].pltr = crate.transform;
                }

                respawnDue = false;
            }
            else
            {
                // Destroyed Unity objects compare equal to null, so they are counted as gone; an
                // empty boxes array counts as all gone at once.
                standing = boxes.Length;
                for (int i = 0; i < boxes.Length; i++)
                {
                    if (boxes[i] == null)
                    {
                        standing = standing - 1;
                    }
                }
                if (standing == 0)
                {
                    respawnDue = true;
                }
            }
        }

    }
}
