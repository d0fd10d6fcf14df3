/*
 * Drives a level-select screen whose world panels slide sideways. On start it goes through every
 * world and level, builds a "world-level" key, and places a lock in that world's colour over each
 * level whose saved PlayerPrefs value is -1. Each move call saves the start and end positions of
 * the outgoing and incoming panels and sets isMoving. FixedUpdate then interpolates both panels
 * over lerpTime seconds until they arrive. curPannel is the state the move methods share: each
 * accepted move shifts it by one, so it names the panel now on screen.
 */
using UnityEngine;

public class scrollThrough : MonoBehaviour {
    public GameObject[] levelPanels;
    public float lerpTime; //time of lerping
    public int numWorlds;
    public int numLevels;
    /// <summary>
    /// Subtracted from numLevels for the last world only, so that world has fewer levels; e.g.
    /// numLevels 6 and lastWorldHelper 2 means the last world checks levels 1 to 4.
    /// </summary>
    public int lastWorldHelper;
    public GameObject yellowLock;
    public GameObject orangeLock;
    public GameObject redLock;
    private string levelName;
    private bool isMoving;
    private Vector3 startPos1;
    private Vector3 startPos2;
    private Vector3 endPos1;
    private Vector3 endPos2;
    private float timeStartedLerping;
    private int panel1;
    private int panel2;
    /// <summary>
    /// Index into levelPanels of the panel on screen; starts at 0, so the first panel is shown
    /// first.
    /// </summary>
    private int curPannel;

    void Start() {
        curPannel = 0;
        for (int world = 1; world < numWorlds + 1; world++) {
            // numLevels is changed in place, so the field keeps the reduced count after Start.
            if (world == numWorlds)
                numLevels -= lastWorldHelper;
            for (int level = 1; level < numLevels + 1; level++) {
                levelName = world.ToString() + "-" + level.ToString();
                // GetInt returns 0 for a key never saved, so only levels explicitly stored as -1
                // get a lock.
                if (PlayerPrefs.GetInt(levelName) == -1)
                    instantiateLockButton(world,level);
            }
        }
    }

    void instantiateLockButton(int world,int level) {
        Vector3 pos;
        // Levels 1 to 3 form a top row and 4 to 6 a bottom row, at x = -500, 0 and 500; any other
        // level number lands at the origin.
        switch(level) {
            case 1:
                pos = new Vector3(-500,200,0);
                break;
            case 2:
                pos = new Vector3(0,200,0);
                break;
            case 3:
                pos = new Vector3(500,200,0);
                break;
            case 4:
                pos = new Vector3(-500,-250,0);
                break;
            case 5:
                pos = new Vector3(0,-250,0);
                break;
            case 6:
                pos = new Vector3(500,-250,0);
                break;
            default:
                pos = new Vector3(0,0,0);
                break;
        }

        // The world picks both the lock prefab and the panel (world 1 uses levelPanels[0]); worlds
        // above 3 get no lock.
        switch (world) {
            case 1:
                //instantiate yellow lock
                GameObject lockClone = Instantiate(yellowLock,pos,Quaternion.identity) as GameObject;
                // Passing false makes pos act as a position relative to the panel, so the lock
                // moves with its panel.
                lockClone.transform.SetParent(levelPanels[0].transform,false);
                break;
            case 2:
                //instantiate orange lock
                lockClone = Instantiate(orangeLock,pos,Quaternion.identity) as GameObject;
                lockClone.transform.SetParent(levelPanels[1].transform,false);
                break;
            case 3:
                //instantiate red lock
                lockClone = Instantiate(redLock,pos,Quaternion.identity) as GameObject;
                lockClone.transform.SetParent(levelPanels[2].transform,false);
                break;
        }
    }
	
	void FixedUpdate () {
        if(isMoving) {
            float timeSinceStarted = Time.time - timeStartedLerping;
            // E.g. lerpTime 0.5 and 0.25 s elapsed gives 0.5, halfway; Vector3.Lerp clamps values
            // above 1, so a late step lands exactly on the end position.
            float percentageComplete = timeSinceStarted / lerpTime;
            //panel that is going off screen is panel 1
            levelPanels[panel1].transform.position = Vector3.Lerp(startPos1,endPos1,percentageComplete);
            levelPanels[panel2].transform.position = Vector3.Lerp(startPos2,endPos2,percentageComplete);
            // Stopping here lets the next move call through the isMoving guard.
            if(percentageComplete >= 1.0f) {
                isMoving = false;
            }
        }
	}

    /// <summary>
    /// Slides the current panel and incomingPanel one screen width left, then makes the next index
    /// current; incomingPanel is expected to be curPannel + 1. A press while the panels are still
    /// sliding is ignored.
    /// </summary>
    public void movePanelsLeft(int incomingPanel) {
        if(isMoving)
            return;
        isMoving = true;
        timeStartedLerping = Time.time;
        startPos1 = levelPanels[curPannel].transform.position;
        startPos2 = levelPanels[incomingPanel].transform.position;
        panel1 = curPannel;
        panel2 = incomingPanel;
        // Both targets are one Screen.width to the left at the same height, with z set to 0.
        endPos1 = new Vector3(levelPanels[curPannel].transform.position.x - Screen.width,levelPanels[curPannel].transform.position.y,0);
        endPos2 = new Vector3(levelPanels[incomingPanel].transform.position.x - Screen.width,levelPanels[incomingPanel].transform.position.y,0);
        curPannel++;
    }

    /// <summary>
    /// Mirror of movePanelsLeft: both panels slide one screen width right and curPannel drops by
    /// one; presses during a slide are ignored.
    /// </summary>
    public void movePanelsRight(int incomingPanel) {
        if(isMoving)
            return;
        isMoving = true;
        timeStartedLerping = Time.time;
        startPos1 = levelPanels[curPannel].transform.position;
        startPos2 = levelPanels[incomingPanel].transform.position;
        panel1 = curPannel;
        panel2 = incomingPanel;
        endPos1 = new Vector3(levelPanels[curPannel].transform.position.x + Screen.width,levelPanels[curPannel].transform.position.y,0);
        endPos2 = new Vector3(levelPanels[incomingPanel].transform.position.x + Screen.width,levelPanels[incomingPanel].transform.position.y,0);
        curPannel--;
    }
}
