using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scales the palette meter vertically by palleteStatus, one step per colour added. Levels named
/// white or purple start from one base colour and step by 0.4; other levels start from four and
/// step by 0.53.
/// </summary>
public class PalleteFill_Fill : MonoBehaviour
{
    //Store the Achievement Controller Script
    public GameManager_AchievementController achContScript;

    //Store the Level Name
    public string levelName;

    //Variable to whether the Filling is active
    public bool isFilling;

    //Variable for tracking the time
    float curTime;

    //Variable for the speed of the fill
    public float fillSpeed = 0.05f;

    // Start is called before the first frame update
    void Start()
    {
        //Store the Achievement Controller Script
        achContScript = GameObject.Find("GameManager").GetComponent<GameManager_AchievementController>();

        //Find the name of the level
        levelName = GameObject.Find("TileManager").GetComponent<TileManager_TileGeneration>().levelName.ToString();

        //Initialize the Fill Speed
        fillSpeed = 0.05f;

        //Set the Filling to false
        isFilling = false;
        

        //If the level contains a purple or white pallete
        if(levelName.Contains("white") || levelName.Contains("purple"))
        {
            //Switch Case to determine the Pallete
            switch(achContScript.palleteStatus)
            {
                //Base 1 color
                case 0:
                    break;
                //+1 color
                case 1:
                    RectTransform tempScale1 = GetComponent<RectTransform>();
                    // Z scale is set to 0, which is harmless for a flat UI rect. X keeps its
                    // current value.
                    tempScale1.localScale =  new Vector3(transform.localScale.x, 1.4f, 0f);
                    break;
                //+2 colors
                case 2:
                    RectTransform tempScale2 = GetComponent<RectTransform>();
                    tempScale2.localScale =  new Vector3(transform.localScale.x, 1.8f, 0f);
                    break;
                //+3 colors
                case 3:
                    RectTransform tempScale3 = GetComponent<RectTransform>();
                    tempScale3.localScale =  new Vector3(transform.localScale.x, 2.2f, 0f);
                    break;
                // Any palleteStatus outside the listed cases leaves the inspector scale as it is.
                default:
                    break;
            }
        }
        //Else other levels are base 4 color
        else
        {
            //Switch Case to determine the Pallete
            switch(achContScript.palleteStatus)
            {
                //Base 4 color
                case 0:
                    break;
                //+1 color
                case 1:
                    RectTransform tempScale1 = GetComponent<RectTransform>();
                    tempScale1.localScale =  new Vector3(transform.localScale.x, 1.53f, 0f);
                    break;
                //+2 colors
                case 2:
                    RectTransform tempScale2 = GetComponent<RectTransform>();
                    tempScale2.localScale =  new Vector3(transform.localScale.x, 2.06f, 0f);
                    break;
                // Four-colour levels list no case 3, so status 3 keeps the starting scale here.
                default:
                    break;
            }
        }
        
    }

    //Start the Filling
    public void StartFilling()
    {
        isFilling = true;
    }

    // Update is called once per frame
    void Update()
    {
        //If the level has been won, change the Fill
        if(isFilling)
        {
            //Update the Timer
            curTime += Time.deltaTime;

            //Keep the time clamped between 0 and 1
            curTime = Mathf.Clamp01(curTime);

            //Create a variable for end scale
            float endScale = 0f;

            //If the level contains a purple or white pallete
            if(levelName.Contains("white") || levelName.Contains("purple"))
            {
                //Switch Case to determine the Pallete
                switch(achContScript.palleteStatus)
                {
                    // Each target is one step above the scale Start set for the same status.
                    // Status 0 on a white or purple level therefore grows from 1 to 1.4.
                    case 0:
                        endScale = 1.4f;
                        break;
                    case 1:
                        endScale = 1.8f;
                        break;
                    case 2:
                        endScale = 2.2f;
                        break;
                    case 3:
                        endScale = 2.6f;
                        break;
                    // An unlisted status leaves endScale at 0, so the meter shrinks toward zero.
                    default:
                        break;
                }

                //Gradually lerp the fill based on the fill speed
                float fill = Mathf.Lerp(this.GetComponent<RectTransform>().localScale.y, endScale, curTime*fillSpeed);

                //Assign the fill amount
                RectTransform tempScale = GetComponent<RectTransform>();
                // The lerp starts from the current scale each frame, so the fill eases in. With
                // curTime clamped to 1 and fillSpeed 0.05, each frame covers at most 5% of the
                // remaining gap and never lands exactly on endScale.
                tempScale.localScale =  new Vector3(transform.localScale.x, fill, 0f);
            }
            //Else other levels are base 4 color
            else
            {
                //Switch Case to determine the Pallete
                switch(achContScript.palleteStatus)
                {
                    // Four-colour levels reach 2.6 after two added colours. Three-colour levels
                    // reach the same height after three.
                    case 0:
                        endScale = 1.53f;
                        break;
                    case 1:
                        endScale = 2.06f;
                        break;
                    case 2:
                        endScale = 2.6f;
                        break;
                    default:
                        break;
                }

                //Gradually lerp the fill based on the fill speed
                float fill = Mathf.Lerp(this.GetComponent<RectTransform>().localScale.y, endScale, curTime*fillSpeed);

                //Assign the fill amount
                RectTransform tempScale = GetComponent<RectTransform>();
                tempScale.localScale =  new Vector3(transform.localScale.x, fill, 0f);
            }
        }
    }
}
