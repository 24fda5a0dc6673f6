/*
 * Streams level asset bundles in a fixed order, one download at a time, and tracks which levels
 * are ready. Initialize builds the queue, works out the base URL and starts the first download.
 * Update then has to be called each frame to finish downloads, advance the queue and show the
 * percentage or an error. SetNextLevelToLoad moves a requested level to the front of the queue,
 * and CanLevelBeLoaded reports whether a level is in the loaded list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VD_StreamLoader
{
    /// <summary>
    /// Scratch list where SetNextLevelToLoad holds the entries rotated off the front of the queue.
    /// </summary>
    private List<string> swapList;
    /// <summary>
    /// Queue of bundle file names still to fetch; index 0 is the one currently downloading.
    /// </summary>
    private List<string> loadingList;
    private List<string> loadedLevels;

    private WWW www;
    private bool loadedAllLevels;
    private string url;
    private bool errors;

    private VD_HudText loadedPercDisplay;

    public void Initialize()
    {
        errors = false;
        swapList = new List<string>();
        loadingList = new List<string>();
        loadedLevels = new List<string>();

        //level names
        loadingList.Add("StartWorld00.unity3d");
        loadingList.Add("World00-Level01.unity3d");
        loadingList.Add("World01-Level01.unity3d");
        loadingList.Add("StartWorld01.unity3d");
        loadingList.Add("World01-Level02.unity3d");
        loadingList.Add("World01-Level03.unity3d");
        loadingList.Add("World01-Level04.unity3d");
        loadingList.Add("World01-Level05.unity3d");
        loadingList.Add("World01-Level06.unity3d");
        loadingList.Add("World01-Level07.unity3d");
        loadingList.Add("World01-Level08.unity3d");
        loadingList.Add("World01-LevelBLUE.unity3d");
        loadingList.Add("World01-LevelVOID.unity3d");
        loadingList.Add("StartWorld02.unity3d");
        loadingList.Add("World02-Level01.unity3d");
        loadingList.Add("World02-Level02.unity3d");
        loadingList.Add("World02-LevelGreen.unity3d");
        loadingList.Add("EndDemoCutscene.unity3d");
        
        url = GetURL();

        
        loadedAllLevels = loadingList.Count == 0;
        // The percentage text is found by object name, so that object must exist before Initialize
        // runs.
        loadedPercDisplay = GameObject.Find("HudLoaderLevelPerc").GetComponent<VD_HudText>();
        LoadNextLevel();
    }

    public void SetNextLevelToLoad(string nextLevelToLoad)
    {
        //FIND the level
        //take away all levels until we find it
        //level goes to 0 in the array
        //add back to list in correct orded

        
        //clear backup list
        swapList.Clear();
        
        bool foundLevel = false;
        // Callers pass the bare level name; the extension is added so it matches the queue
        // entries.
        nextLevelToLoad += ".unity3d";
        // Rotates the queue: each non-matching head is moved to swapList and removed, and i--
        // keeps i at 0 so the new head is tested next. Example: [A, B, C, D] with target C leaves
        // [C, D], then [A, B] is appended, giving [C, D, A, B]. If nothing matches, every entry is
        // moved and appended back in the same order.
        for (int i = 0; i < loadingList.Count && !foundLevel; i++)
        {
            if (loadingList[i].CompareTo(nextLevelToLoad) == 0)
            {
                //found level
                foundLevel = true;
            }
            else
            {
                swapList.Add(loadingList[i]);
                loadingList.RemoveAt(0);
                i--;
            }
        }
        //add back removed
        loadingList.AddRange(swapList.ToArray());

        // A found level restarts the download: LoadNextLevel disposes the transfer of the old
        // head, which stays queued further back. If the level was already at the head, its own
        // download starts over.
        if (foundLevel)
        {
            LoadNextLevel();
        }
    }

    private string GetGameLevelName(string loadingLevelName)
    {
        // Keeps the text before the first dot: "World01-Level02.unity3d" gives "World01-Level02",
        // the form passed to Application.GetStreamProgressForLevel.
        string[] splitname = loadingLevelName.Split('.');
        return splitname[0];
    }

    private void LoadNextLevel()
    {
        //check if next level has already been loaded
        bool foundLevelLeftToLoad = false;
        while (loadingList.Count > 0 && !foundLevelLeftToLoad)
        {
            // Levels whose streaming progress is already 1 move straight to loadedLevels without a
            // download.
            if (Application.GetStreamProgressForLevel(GetGameLevelName(loadingList[0])) == 1.0f)
            {
                loadedLevels.Add(loadingList[0]);
                loadingList.RemoveAt(0);
            }
            else
            {
                foundLevelLeftToLoad = true;
            }
        }

        //load level
        if (loadingList.Count > 0)
        {
            string loadLevelURL = url + "Streamed-" + loadingList[0];
            // The download it replaces, finished or not, is released first.
            if (www != null) www.Dispose();
            // Passes version 0 to LoadFromCacheOrDownload, so a cached copy of this URL with that
            // version is reused when present.
            www = WWW.LoadFromCacheOrDownload(loadLevelURL, 0);
        }
        // Every level left was already streamed.
        loadedAllLevels = loadingList.Count == 0;
    }

    public void Update()
    {           
        // www stays null when every level was already streamed at Initialize.
        if (!loadedAllLevels && www.isDone)
        {                            

            // On success, the head level is recorded as loaded, and reading assetBundle loads the
            // bundle from the finished download.
            if (www.error == null)
            {
                loadedLevels.Add(loadingList[0]);
                AssetBundle bundle = www.assetBundle;
            }
            else
            {
                loadedPercDisplay.SetText("error");
                errors = true;
            }
            
            // The head is dropped whether or not it failed, so a failed level is not retried and
            // does not reach loadedLevels.
            loadingList.RemoveAt(0);

            loadedAllLevels = loadingList.Count == 0;

            if (!loadedAllLevels)
            {
                LoadNextLevel();
            }
        }
        else if (!errors && www != null)
        {
            // "error" stays shown once a bundle failed. progress runs from 0 to 1, e.g. 0.374
            // displays as "37%".
            int perc = (int)(www.progress * 100);
            loadedPercDisplay.SetText(perc.ToString() + "%");
        }
    }
    
    private string GetURL()
    {
        string[] splitPath;

        // In the web player the page URL is the base. Otherwise a path to a fixed browser folder
        // and bundle file is built next to the game's data folder, so both branches end with a
        // file name as the last segment.
        if (Application.isWebPlayer)
        {
            splitPath = Application.absoluteURL.Split('/');
        }
        else
        {
            string path = Application.dataPath;
            splitPath = path.Split('/');

            path = string.Empty;
            for (int i = 0; i < splitPath.Length - 1; i++)
            {
                path += splitPath[i] + "/";
            }

            path = path + "NihilumbraBrowser/NihilumbraBrowser.unity3d";

            splitPath = path.Split('/');

        }

        string url = string.Empty;
        // Keeps everything up to the last '/'. A web URL ".../play/game.unity3d" gives
        // ".../play/", and a dataPath "/g/X_Data" gives "/g/" plus the fixed browser folder and a
        // slash; the data folder name is then appended.
        for (int i = 0; i < splitPath.Length - 1; i++)
        {
            url += splitPath[i] + "/";
        }
        
        return url + "NihilumbraBrowserData/";
    }

    public bool CanLevelBeLoaded(string level)
    {
        // Takes a bare level name and checks it with the extension added, e.g. "World02-Level01"
        // matches "World02-Level01.unity3d"; levels dropped after an error are not in the list.
        return loadedLevels.Contains(level + ".unity3d");
    }  
}
