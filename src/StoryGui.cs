/*
 * Drives the story map screen shown between levels. Start places the plot point for the current
 * area and spawns icons for the finished areas. It then either starts the story after a one-second
 * delay or first animates the last finished area. Each public ...Done method starts the next
 * actor's step, ending with MoveOutDone loading LevelToLoad. The static Instance is valid from
 * Awake to OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class StoryGui : MonoBehaviour
{
    /// <summary>
    /// Level the story leads into, where the value 3 is treated as the first area.
    /// </summary>
    public static int LevelToLoad = 3;
    /// <summary>
    /// Level just finished, from which LoadStory derives the current area.
    /// </summary>
    public static int LastLevel;

    private static StoryGui instance = null;

    private UIRoot uiRoot;

    public Transform ButtonTransform;
    public EvilGuy EvilGuyObj;
    public StoryPlotPoint PlotObj;
    public StorySergeant SergeantObj;
    public GameObject BottomLeftAnchor;
    public GameObject StoryAreaIconObj;
    public StoryAudioHandler AudioHandler;

    private StoryOldArea oldArea;


    public static StoryGui Instance
    {
        get { return instance; }
    }


	private void Awake() 
    {
        // Adds a SoundManager to this object when none exists yet.
        if (SoundManager.Instance == null)
        {
            gameObject.AddComponent<SoundManager>();
        }

        instance = this;
        // GetPlotPointPosition depends on uiRoot, so it has to be set here before Start runs
        // LoadStory.
        uiRoot = GetComponent<UIRoot>();
	}


    private void OnDestroy()
    {
        instance = null;
        uiRoot = null;
    }


	private void Start () 
	{
        LoadStory();
	}


    public void PreviousAreaDone()
    {
        StartStory();
    }


    public void PressingButton()
    {
        ButtonTransform.localPosition = new Vector3(-3f, 25f, 0f);
    }


    public void EvilGuyDone()
    {
        PlotObj.StartAnimationQueue();
    }


    public void ZombiesDone()
    {
        SergeantObj.StartAnimationQueue();
    }


    public void SergeantDone()
    {
        StartCoroutine(PlotObj.SpawnAreaIcon());
    }


    public void PlotDone()
    {
        SergeantObj.MoveOut();
        EvilGuyObj.MoveOut();
    }


    public void MoveOutDone()
    {
        LoadingManager.Instance.LoadLevel(LevelToLoad, false);
    }


    private void LoadStory()
    {
        int currentArea;

        if (LevelToLoad == 3)
        {
            currentArea = 0;
        }

        else
        {
            // Integer division maps each block of ten levels to an area: LastLevel 12 gives 1, and
            // both 21 and 22 give 2.
            currentArea = (LastLevel - 2) / 10;
        }
        // The plot point receives the one-based area number.
        PlotObj.Initialize(GetPlotPointPosition(currentArea), currentArea + 1);

        SpawnPreviousAreas(currentArea);

        if (currentArea == 0)
        {
            StartStory();
        }
        else
        {
            // oldArea was set by SpawnPreviousAreas above, which spawns area currentArea - 1
            // whenever currentArea is positive.
            oldArea.StartAnimation(this);
        }
    }


    private void SpawnPreviousAreas(int currentArea)
    {
        for (int areaId = 0; areaId < currentArea; areaId++)
        {
            GameObject areaObj = NGUITools.AddChild(BottomLeftAnchor, StoryAreaIconObj);
            areaObj.transform.localPosition = GetPlotPointPosition(areaId);

            StoryOldArea oldArea = areaObj.GetComponent<StoryOldArea>();
            oldArea.SetAreaType(areaId + 1);

            // Only the most recently finished area is kept, for the transition animation.
            if (areaId == currentArea - 1)
            {
                this.oldArea = oldArea;
            }
        }
    }


    private Vector3 GetPlotPointPosition(int area)
    {
        // Areas outside 0 to 9 keep the zero position.
        Vector3 position = Vector3.zero;

        if (area == 0)
        {
            position.Set(822f, 514f, 0f);
        }

        else if (area == 1)
        {
            position.Set(902f, 364f, 0f);
        }

        else if (area == 2)
        {
            position.Set(672f, 294f, 0f);
        }

        else if (area == 3)
        {
            position.Set(532f, 164f, 0f);
        }

        else if (area == 4)
        {
            position.Set(222f, 619f, 0f);
        }

        else if (area == 5)
        {
            position.Set(382f, 314f, 0f);
        }

        else if (area == 6)
        {
            position.Set(522f, 639f, 0f);
        }

        else if (area == 7)
        {
            position.Set(367f, 524f, 0f);
        }

        else if (area == 8)
        {
            position.Set(92f, 479f, 0f);
        }

        else if (area == 9)
        {
            position.Set(92f, 619f, 0f);
        }

        // Positions are laid out for 1024x768 and scaled to the screen, then by the UIRoot pixel
        // adjustment: area 0 on a 2048x1536 screen gives 1644,1028 before that adjustment.
        float xRatio = Screen.width / 1024f;
        float yRatio = Screen.height / 768f;

        position.x *= xRatio;
        position.y *= yRatio;

        position.x *= uiRoot.GetPixelSizeAdjustment(Screen.height);
        position.y *= uiRoot.GetPixelSizeAdjustment(Screen.height);

        return position;
    }
    

    private void StartStory()
    {
        StartCoroutine(WaitAndShowEvilGuy(1f));
    }


    private IEnumerator WaitAndShowEvilGuy(float waitingTime)
    {
        // The one-second wait from StartStory happens here before the evil guy's animations begin.
        yield return new WaitForSeconds(waitingTime);

        EvilGuyObj.StartAnimationQueue();
    }
}
