/*
 * Advances the tutorial from marker objects placed in a level. tileGenScript supplies the level
 * name, and each instance then acts by its own tag. In white_2 and white_3, Update polls portal1
 * and portal2 for isTeleportActive; elsewhere a collision with the player fires the step. A step
 * sets MoveNext on the tutorialText animator, usually plays a fade on tutorialPanel, and removes
 * the marker so it does not fire again.
 */
using UnityEngine;

public class TutorialEvent_SequenceUpdate : MonoBehaviour {

    public GameObject tutorialText;
    public GameObject tutorialPanel;

    public TileManager_TileGeneration tileGenScript;

    public GameObject portal1;
    public GameObject portal2;

	// Use this for initialization
	void Start () {
        // Requires an object named TileManager; every other method reads the level name through
        // this reference.
        tileGenScript = GameObject.Find("TileManager").GetComponent<TileManager_TileGeneration>();
	}
	
	// Update is called once per frame
	void Update () {

        // A Tutorial3 marker advances only on a click that lands on a Tutorial3 collider while
        // both portals are active. Markers with any tag other than Tutorial3 and Tutorial4 advance
        // once portal1 is active.
        if(tileGenScript.levelName.ToString() == "white_2")
        {
            if (Input.GetMouseButtonDown(0) && tag == "Tutorial3")
            {
                if(portal1.GetComponent<TeleportTile_TeleportScript>().isTeleportActive && portal2.GetComponent<TeleportTile_TeleportScript>().isTeleportActive)
                {
                    Vector2 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                    // A zero direction with zero distance tests only the colliders under the
                    // cursor, and the mask limits the test to TutorialLayer.
                    RaycastHit2D hit = Physics2D.Raycast(mouseWorldPos, Vector2.zero, 0, 1 << LayerMask.NameToLayer("TutorialLayer"));

                    if (hit && hit.collider.tag == "Tutorial3")
                    {
                        tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                        // Destroying this marker stops the step from firing again on later frames.
                        Destroy(this.gameObject);
                    }
                }
                
            }
            else if(tag != "Tutorial3" && tag != "Tutorial4")
            {
                // If portal1 is unassigned, markers reaching this branch never advance from
                // Update.
                if (portal1 && portal1.GetComponent<TeleportTile_TeleportScript>().isTeleportActive)
                {
                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    Destroy(this.gameObject);
                }
            }
        }

        if(tileGenScript.levelName.ToString() == "white_3")
        {
            // white_3 runs in two stages: Tutorial1 waits for portal1 to turn on, and Tutorial2
            // waits for portal1 to be off again while portal2 is on.
            if(tag == "Tutorial1")
            {
                if (portal1.GetComponent<TeleportTile_TeleportScript>().isTeleportActive)
                {
                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeInTutorial");
                    Destroy(this.gameObject);
                }
            }

            if (tag == "Tutorial2")
            {
                if (!portal1.GetComponent<TeleportTile_TeleportScript>().isTeleportActive && portal2.GetComponent<TeleportTile_TeleportScript>().isTeleportActive)
                {
                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeOutTutorial");
                    Destroy(this.gameObject);
                }
            }
        }
	}

    /// <summary>
    /// Collision steps for every level; only contact with an object tagged Player counts.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (tileGenScript.levelName.ToString() == "white_0")
            {
                if (tag == "Tutorial1")
                {
                    // Tutorial1 and Tutorial5 remove every object with their tag, so a group of
                    // markers advances the text once. Tutorial2, 3, 4 and 6 remove just the one
                    // object that the tag search returns.
                    GameObject[] temp = GameObject.FindGameObjectsWithTag("Tutorial1");

                    for (int i = 0; i < temp.Length; i++)
                    {
                        Destroy(temp[i]);
                    }

                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeOutTutorial");
                }

                if (tag == "Tutorial2")
                {
                    GameObject tempObj = GameObject.FindGameObjectWithTag("Tutorial2");
                    Destroy(tempObj);

                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeInTutorial");
                    // Besides fading in, this step switches on the panel's child at index 1.
                    tutorialPanel.transform.GetChild(1).gameObject.SetActive(true);
                }

                if (tag == "Tutorial3")
                {
                    GameObject tempObj = GameObject.FindGameObjectWithTag("Tutorial3");
                    Destroy(tempObj);

                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeInTutorial");
                }

                if (tag == "Tutorial4")
                {
                    GameObject tempObj = GameObject.FindGameObjectWithTag("Tutorial4");
                    Destroy(tempObj);

                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeInTutorial");
                }

                if (tag == "Tutorial5")
                {
                    GameObject[] temp = GameObject.FindGameObjectsWithTag("Tutorial5");

                    for (int i = 0; i < temp.Length; i++)
                    {
                        Destroy(temp[i]);
                    }

                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeInTutorial");
                }

                if (tag == "Tutorial6")
                {
                    GameObject tempObj = GameObject.FindGameObjectWithTag("Tutorial6");
                    Destroy(tempObj);

                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeOutTutorial");
                }

                if (tag == "Goal")
                {
                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeOutTutorial");
                }
            }

            // In white_1 the marker's tag sets the fade: Tutorial1 and Tutorial3 fade the panel
            // out, and Tutorial2 fades it in.
            if (tileGenScript.levelName.ToString() == "white_1")
            {
                if (tag == "Tutorial1")
                {
                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeOutTutorial");

                    Destroy(this.gameObject);
                }

                if(tag == "Tutorial2")
                {
                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeInTutorial");

                    Destroy(this.gameObject);
                }

                if(tag == "Tutorial3")
                {
                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeOutTutorial");

                    Destroy(this.gameObject);
                }
            }

            if (tileGenScript.levelName.ToString() == "white_2")
            {
                // Tutorial4 is excluded from the white_2 polling in Update, so touching it is its
                // only exit; it removes itself without advancing the text.
                if (tag == "Tutorial4")
                {
                    Destroy(this.gameObject);
                }

                if(tag == "Tutorial5")
                {
                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeOutTutorial");

                    Destroy(this.gameObject);
                }
            }

            // In white_3, green_1 and purple_1, any marker with this script advances the text and
            // removes itself on contact, whatever its tag.
            if (tileGenScript.levelName.ToString() == "white_3")
            {
                    tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                    tutorialPanel.GetComponent<Animator>().Play("FadeOutTutorial");

                    Destroy(this.gameObject);
            }

            if (tileGenScript.levelName.ToString() == "green_1")
            {
                tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                tutorialPanel.GetComponent<Animator>().Play("FadeOutTutorial");

                Destroy(this.gameObject);
            }

            if (tileGenScript.levelName.ToString() == "purple_1")
            {
                tutorialText.GetComponent<Animator>().SetTrigger("MoveNext");
                tutorialPanel.GetComponent<Animator>().Play("FadeOutTutorial");

                Destroy(this.gameObject);
            }
        }
    }
}
