/*
 * Holds resource file names and path builders that turn ids, chapter or section numbers and names
 * into relative paths under fixed folders. A colour palette and a data folder derived from the
 * server address are built on first use and then cached in static fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Config
{
    public const string UIBtnSound = "Ui_button.mp3";
    public const string MainSceneMusic = "MainScene.mp3";
    public const string FightSceneMusic = "Fight.mp3";
    public const string ServerListXml = "Res/Xml/ServerList.xml";
    public const string ChatFilterTxt = "Res/Xml/ChatFilter.txt";

    public static List<Color> colors;

    /// <summary>
    /// Builds the 16-entry palette on the first call and reuses it afterwards; index must be 0 to
    /// 15, and any other value throws from the list indexer.
    /// </summary>
    public static Color GetColor(int index)
    {
        if (colors == null)
        {
            colors = new List<Color>();
		    colors.Add(new Color(1.00f, 0.00f, 0.10f));	    colors.Add(new Color(0.80f, 0.04f, 0.30f));	    colors.Add(new Color(0.90f, 0.03f, 0.50f));	    colors.Add(new Color(0.70f, 0.04f, 0.90f));	    colors.Add(new Color(0.36f, 0.30f, 0.99f));	    colors.Add(new Color(0.10f, 0.10f, 0.90f));
		    colors.Add(new Color(0.10f, 0.46f, 0.91f));
		    colors.Add(new Color(0.12f, 0.80f, 0.90f));
		    colors.Add(new Color(0.12f, 0.94f, 0.62f));
		    colors.Add(new Color(0.05f, 0.94f, 0.23f));
		    colors.Add(new Color(0.41f, 0.81f, 0.05f));
		    colors.Add(new Color(0.82f, 0.74f, 0.08f));
		    colors.Add(new Color(0.82f, 0.49f, 0.00f));
		    colors.Add(new Color(0.90f, 0.42f, 0.11f));
		    colors.Add(new Color(0.87f, 0.32f, 0.14f));
		    colors.Add(new Color(0.86f, 0.12f, 0.12f));
        }
        return colors[index];
    }

    private static string dataPath;
    public static string GetDataPath(string fileName)
    {
        if (string.IsNullOrEmpty(dataPath))
        {
            dataPath = "Data/" + Global.ServerSource.Replace("http://", string.Empty).Replace(":", string.Empty) + "/";
        }

        return dataPath + fileName;
    }

    public static string GetHeroPath(string id)
    {
        return "Res/Heros/" + id + ".u32";
    }

    public static string GetScenePrefab(int section)
    {
        // Section 3 gives Stage3.prefab, with no folder prefixed.
        return "Stage" + section + ".prefab";
    }
    public static string GetScenePath(int chapter)
    {
        return "Res/Scenes/Chapter" + chapter + ".u32";
    }

    public static string GetCardPath()
    {
        return "Card/";
    }
    public static string GetHDCardPath()
    {
        return "Res/Card/";
    }

    public static string GetSceneXmlPath(string name)
    {
        return "Res/Scene/" + name + ".xml";
    }

    public static string GetSoundPath(string name)
    {
        return "Res/Audio/Sound/" + name;
    }

    public static string GetMusicPath(string name)
    {
        return "Res/Audio/Music/" + name;
    }
}
