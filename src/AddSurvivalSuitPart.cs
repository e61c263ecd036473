/*
 * Opens the crate nearest the player. A random roll either loots survival suit parts and counts
 * toward opening the exit, or shows an empty-crate message. In both cases a saved flag chosen by
 * the crate's name is set and the crate is destroyed. CheckCount works with the shared counter
 * that each opening lowers: at zero it clears the saved position and flag keys, asks all five
 * generators for a fresh set, and sets the counter back to 5.
 */
using UnityEngine;

public class AddSurvivalSuitPart : MonoBehaviour {


    public int progress;
    int roll;
    public int countBox = 10;
    public int count = 5;
    public int percentAdd = 35;
    public int n;

    /// <summary>
    /// Expects at least one object tagged Boxs, and crate names of five or more characters, because
    /// index 4 is read.
    /// </summary>
    public void addSurvivalPart() {
        GameObject[] boxs = GameObject.FindGameObjectsWithTag("Boxs");
        // The integer Range excludes its maximum, so roll is 1 to 99; with percentAdd 35, 34 of
        // the 99 values win.
        roll = UnityEngine.Random.Range(1, 100);

        // The large start value lets the first crate win; on equal distances the earlier index is
        // kept.
        float nearest = 9999999f;
        for(int i = 0; i < boxs.Length; i++) {
            float distance = Vector3.Distance(boxs[i].transform.position, GameController.Instance.pltr.position);
            if(distance < nearest) {
                n = i;
                nearest = distance;
            }
        }
        // Each opened crate, won or empty, is one fewer for CheckCount.
        GameController.Instance.Count--;
     
    
           
        if(roll < percentAdd) {
            // A won crate calls LootTheItem ten times.
            GameController.Instance.LootTheItem(ItemType.SurvivalSuitPart);
            GameController.Instance.LootTheItem(ItemType.SurvivalSuitPart);
            GameController.Instance.LootTheItem(ItemType.SurvivalSuitPart);
            GameController.Instance.LootTheItem(ItemType.SurvivalSuitPart);
            GameController.Instance.LootTheItem(ItemType.SurvivalSuitPart);
            GameController.Instance.LootTheItem(ItemType.SurvivalSuitPart);
            GameController.Instance.LootTheItem(ItemType.SurvivalSuitPart);
            GameController.Instance.LootTheItem(ItemType.SurvivalSuitPart);
            GameController.Instance.LootTheItem(ItemType.SurvivalSuitPart);
            GameController.Instance.LootTheItem(ItemType.SurvivalSuitPart);
            // progress counts only won crates, not empty ones.
            progress++;
           
            // The test is for equality, so the exit is opened once, when the tenth win with the
            // default countBox arrives; later wins pass it by.
            if(progress == countBox) {
                GameController.Instance.exit.SetActive(true);
                GameController.Instance.isOpenExitDoor = true;
            }
            // The fifth character of the name, '1' to '5', picks the matching ST flag; any other
            // character sets no flag.
            if(boxs[n].name[4] == '1')
            {
                PlayerPrefs.SetInt("ST1D", 1);
            }
            else if (boxs[n].name[4] == '2')
            {
                PlayerPrefs.SetInt("ST2D", 1);
            }
            else if (boxs[n].name[4] == '3')
            {
                PlayerPrefs.SetInt("ST3D", 1);
            }
            else if (boxs[n].name[4] == '4')
            {
                PlayerPrefs.SetInt("ST4D", 1);
            }
            else if (boxs[n].name[4] == '5')
            {
                PlayerPrefs.SetInt("ST5D", 1);
            }
            Destroy(boxs[n]);
            GameController.Instance.btnBox.SetActive(false);
        }
        else
        {

            GameController.Instance.msgBoxEmpty.SetActive(true);


            // The empty branch sets the same flag as the won one, so the flag marks the crate as
            // opened whatever the outcome.
            if (boxs[n].name[4] == '1')
            {
                PlayerPrefs.SetInt("ST1D", 1);
            }
            else if (boxs[n].name[4] == '2')
            {
                PlayerPrefs.SetInt("ST2D", 1);
            }
            else if (boxs[n].name[4] == '3')
            {
                PlayerPrefs.SetInt("ST3D", 1);
            }
            else if (boxs[n].name[4] == '4')
            {
                PlayerPrefs.SetInt("ST4D", 1);
            }
            else if (boxs[n].name[4] == '5')
            {
                PlayerPrefs.SetInt("ST5D", 1);
            }
            Destroy(boxs[n]);
            GameController.Instance.btnBox.SetActive(false);
           
        }
    }
    /// <summary>
    /// Runs only once the counter has dropped to zero or below.
    /// </summary>
    public void CheckCount() {
        if (GameController.Instance.Count <= 0) {

            // The keys are deleted first, so whatever the generators save afterwards is not wiped.
            DeleteKey ();

            BoxGenerator.Instance.Generate();
            bGen2.Instance.Generate();
            bGen3.Instance.Generate();
            bGen4.Instance.Generate();
            bGen5.Instance.Generate();
            GameController.Instance.Count = 5;
        }
    }
    /// <summary>
    /// Removes the X, Y and Z keys of PS1 to PS5 together with the ST1D to ST5D flags that
    /// addSurvivalPart sets.
    /// </summary>
    public void DeleteKey()
    {
        PlayerPrefs.DeleteKey("PS1X");
        PlayerPrefs.DeleteKey("PS1Y");
        PlayerPrefs.DeleteKey("PS1Z");

        PlayerPrefs.DeleteKey("PS2X");
        PlayerPrefs.DeleteKey("PS2Y");
        PlayerPrefs.DeleteKey("PS2Z");

        PlayerPrefs.DeleteKey("PS3X");
        PlayerPrefs.DeleteKey("PS3Y");
        PlayerPrefs.DeleteKey("PS3Z");

        PlayerPrefs.DeleteKey("PS4X");
        PlayerPrefs.DeleteKey("PS4Y");
        PlayerPrefs.DeleteKey("PS4Z");

        PlayerPrefs.DeleteKey("PS5X");
        PlayerPrefs.DeleteKey("PS5Y");
        PlayerPrefs.DeleteKey("PS5Z");


        PlayerPrefs.DeleteKey("ST1D");
        PlayerPrefs.DeleteKey("ST2D");
        PlayerPrefs.DeleteKey("ST3D");
        PlayerPrefs.DeleteKey("ST4D");
        PlayerPrefs.DeleteKey("ST5D");
    }
}
